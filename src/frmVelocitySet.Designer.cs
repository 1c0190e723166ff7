namespace ManilaBirthday
{
    partial class frmVelocitySet
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mmMaxVelocity = new System.Windows.Forms.MainMenu();
            this.miMaxVelocityCancel = new System.Windows.Forms.MenuItem();
            this.miMaxVelocityOK = new System.Windows.Forms.MenuItem();
            this.Header = new MichyPrima.ManilaDotNetSDK.ManilaHeader();
            this.ValueTextBox = new MichyPrima.ManilaDotNetSDK.ManilaNewTextBox();
            this.VelocityTrackBar = new MichyPrima.ManilaDotNetSDK.ManilaTrackBar();
            this.SuspendLayout();
            // 
            // miMaxVelocityCancel
            //
            this.mmMaxVelocity.MenuItems.Add(this.miMaxVelocityCancel);
            this.miMaxVelocityCancel.Text = "Cancel";
            // 
            // miMaxVelocityOK
            //
            this.mmMaxVelocity.MenuItems.Add(this.miMaxVelocityOK);
            this.miMaxVelocityOK.Text = "OK";
            // 
            // Header
            // 
            this.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.Header.Location = new System.Drawing.Point(0, 0);
            this.Header.Name = "Header";
            this.Header.Size = new System.Drawing.Size(480, 57);
            // 
            // ValueTextBox
            // 
            this.ValueTextBox.Location = new System.Drawing.Point(398, 107);
            this.ValueTextBox.Name = "ValueTextBox";
            this.ValueTextBox.Size = new System.Drawing.Size(50, 25);
            this.ValueTextBox.TabIndex = 2;
            // 
            // VelocityTrackBar
            // 
            this.VelocityTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.VelocityTrackBar.Location = new System.Drawing.Point(20, 110);
            this.VelocityTrackBar.Maximum = 50;
            this.VelocityTrackBar.Minimum = 5;
            this.VelocityTrackBar.Name = "VelocityTrackBar";
            this.VelocityTrackBar.Size = new System.Drawing.Size(355, 19);
            this.VelocityTrackBar.TabIndex = 3;
            this.VelocityTrackBar.Text = "TrackBarVelocity";
            this.VelocityTrackBar.Value = 23;
            // 
            // frmVelocitySet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(480, 588);
            this.Controls.Add(this.VelocityTrackBar);
            this.Controls.Add(this.ValueTextBox);
            this.Controls.Add(this.Header);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mmMaxVelocity;
            this.Name = "frmVelocitySet";
            this.Text = "VelocitySet";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        #endregion

        public MichyPrima.ManilaDotNetSDK.ManilaHeader Header;
        public MichyPrima.ManilaDotNetSDK.ManilaNewTextBox ValueTextBox;
        public System.Windows.Forms.MainMenu mmMaxVelocity;
        public MichyPrima.ManilaDotNetSDK.ManilaTrackBar VelocityTrackBar;
        public System.Windows.Forms.MenuItem miMaxVelocityCancel;
        public System.Windows.Forms.MenuItem miMaxVelocityOK;
    }

    #region Resource-Wrapper-Klasse

    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class resManilaBirthday {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal resManilaBirthday() {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if( object.ReferenceEquals( resourceMan, null ) ) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "ManilaBirthday.resManilaBirthday", typeof( resManilaBirthday ).Assembly );
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen mithilfe dieser stark typisierten Ressourcenklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap FB_Icon {
            get {
                object obj = ResourceManager.GetObject( "FB_Icon", resourceCulture );
                return( (global::System.Drawing.Bitmap)( obj ) );
            }
        }
        #endregion
    }
}
