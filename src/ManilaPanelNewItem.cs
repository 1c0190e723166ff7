/*
 * Draws one row of a list: a main line of text, an optional smaller second line, an optional
 * scaled picture at the left, a separator at the top and a fill when selected. The constructor
 * sizes the row and the text and picture offsets from the primary screen. _picturesize is derived
 * from the row height and the size ratio whenever either of them changes. Text, picture and colour
 * setters ask the parent list to repaint this item, Render paints it into the given bounds, and a
 * release on the press point raises OnClick.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MichyPrima.ManilaDotNetSDK;
using IKListItem = MichyPrima.ManilaDotNetSDK.KListControl.IKListItem;

namespace ManilaBirthday
{
    /// <summary>
    /// Implements IKListItem so a KListControl can hold it; Parent, Bounds, YIndex and Selected are
    /// plain stored values, and only the text, image and colour setters request a repaint.
    /// </summary>
    public class ManilaPanelNewItem : IKListItem
    {
        public delegate void OnClickEventHandler(object sender);
        /// <summary>
        /// A handler must be assigned before the first tap, because OnMouseUp invokes it directly.
        /// </summary>
        public OnClickEventHandler OnClick;

        private string _maintext = "";
        private string _secondarytext = "";

        private Image _image;
        /// <summary>
        /// Percentage of the row height used for the picture box.
        /// </summary>
        private int _imageSizeRatio = 88;
        /// <summary>
        /// When true, Render makes the colour of the scaled picture's top-left pixel transparent.
        /// </summary>
        private bool _imageTranzparenz = true;
        private bool _imageFrame;
        private Color _imageFrameColor = Color.Black;
        private bool _showSeparator = true;
        private Color _separatorColor = Color.Black;
        private Color _selectedColor = Color.LawnGreen;
        private Rectangle _bounds = Rectangle.Empty;
        private bool _selected = false;
        private KListControl _parent;
        private int _yIndex;


        /// <summary>
        /// Row height in pixels; the constructor replaces this default according to the screen
        /// height.
        /// </summary>
        private int _h = 75;
        private int _txtOffsetX = 70;
        /// <summary>
        /// Side of the square box the picture is scaled into, recomputed as _h * _imageSizeRatio /
        /// 100 with integer division at every assignment.
        /// </summary>
        private int _picturesize;
        private int _imageOffsetX;
        private Font _mainfont = new Font("Helvetica Neue OTS", 9, FontStyle.Regular);
        private Font _secondaryfont = new Font("Helvetica Neue OTS", 7, FontStyle.Regular);
        private Font _btnFont = new Font("Helvetica Neue OTS", 9, FontStyle.Bold);

        private float X, Y;

        public ManilaPanelNewItem()
        {
            // Known screen heights get fixed row heights; any other height gets 9.4 percent of it,
            // e.g. 640 gives 640 * 94 / 1000 = 60 pixels.
            switch (Screen.PrimaryScreen.Bounds.Height)
            {
                case 480:
                    _h = 45;
                    break;

                case 320:
                    _h = 37;
                    break;

                case 800:
                    _h = 75;
                    break;

                default:
                    _h = (Screen.PrimaryScreen.Bounds.Height * 94) / 1000;
                    break;
            }

            // Width 320 and any unlisted width use the same formulas: text starts at 14.6 percent
            // of the width and the picture at one eightieth, e.g. 320 gives 46 and 4 pixels.
            switch (Screen.PrimaryScreen.Bounds.Width)
            {
                case 320:
                    _txtOffsetX = (Screen.PrimaryScreen.Bounds.Width * 146) / 1000;
                    _imageOffsetX = Screen.PrimaryScreen.Bounds.Width / 80;
                    break;

                case 240:
                    _txtOffsetX = 35;
                    _imageOffsetX = 3;
                    break;

                case 480:
                    _txtOffsetX = 70;
                    _imageOffsetX = 6;
                    break;

                default:
                    _txtOffsetX = (Screen.PrimaryScreen.Bounds.Width * 146) / 1000;
                    _imageOffsetX = Screen.PrimaryScreen.Bounds.Width / 80;
                    break;
            }

            // Must run after _h is settled; for a 480-high screen this is 45 * 88 / 100 = 39.
            _picturesize = (_h * _imageSizeRatio) / 100;
        }

        public string MainText
        {
            get { return _maintext; }
            set
            {
                // Repaints only on a real change, and only once the item has a parent list.
                if (_maintext != value)
                {
                    _maintext = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }

            }
        }

        public string SecondaryText
        {
            get { return _secondarytext; }
            set
            {
                if (_secondarytext != value)
                {
                    _secondarytext = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }

            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }
            }
        }

        public int ImageSizeratio
        {
            get { return _imageSizeRatio; }
            // Resizes the picture box at once but requests no repaint, so the new size shows on
            // the next Render.
            set { _imageSizeRatio = value; _picturesize = (_h * _imageSizeRatio) / 100; }
        }

        public bool ImageTranzparenz
        {
            get { return _imageTranzparenz; }
            set { _imageTranzparenz = value; }
        }

        public bool ImageFrame
        {
            get { return _imageFrame; }
            set { _imageFrame = value; }
        }

        public Color ImageFrameColor
        {
            get { return _imageFrameColor; }
            set { _imageFrameColor = value; }
        }

        public bool ShowSeparator
        {
            get { return _showSeparator; }
            set
            {
                if (_showSeparator != value)
                {
                    _showSeparator = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }
            }
        }

        public Color SeparatorColor
        {
            get
            {
                return _separatorColor;
            }
            set
            {
                if (_separatorColor != value)
                {
                    _separatorColor = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }
            }
        }

        public Color SelectedColor
        {
            get
            {
                return _selectedColor;
            }
            set
            {
                if (_selectedColor != value)
                {
                    _selectedColor = value;
                    if (Parent != null)
                    {
                        Parent.Invalidate(this);
                    }
                }
            }
        }

        /// <summary>
        /// Only stored; the selection fill appears when the item is next rendered.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
            }
        }

        public void OnMouseDown(int X, int Y, ref bool DoScroll)
        {
            // Lets the list treat a press on this item as the possible start of a scroll.
            DoScroll = true;
        }

        public void OnMouseUp(int X, int Y, bool IsSamePoint)
        {
            // Only a release at the press point counts as a click, so a drag is not treated as
            // one.
            if (IsSamePoint)
            {
                OnClick(this);
            }
        }

        public void OnMouseMove(int x, int y)
        {
        }

        public KListControl Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public int YIndex
        {
            get { return _yIndex; }
            set { _yIndex = value; }
        }

        public Rectangle Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                _bounds = value;
            }
        }

        public int Height
        {
            get
            {
                return _h;
            }
            // Setting the height also rescales the picture box, keeping the image proportional to
            // the row.
            set
            {
                _h = value;
                _picturesize = (_h * _imageSizeRatio) / 100;
            }
        }

        /// <summary>
        /// Fits the image into a _picturesize square while keeping its aspect ratio, with the
        /// longer side getting the full size. With size 39, a 100x50 image becomes 39 wide and
        /// (int)(0.5 * 39) = 19 high, and a square image becomes 39x39. The caller must dispose the
        /// returned bitmap.
        /// </summary>
        private Bitmap ScalePicture(Image image)
        {
            int width = _picturesize;
            int height = _picturesize;
            if (image.Width < image.Height)
            {
                float ratio = (float)image.Width / (float)image.Height;
                width = (int)(ratio * _picturesize);
            }
            else
            {
                float ratio = (float)image.Height / (float)image.Width;
                height = (int)(ratio * _picturesize);
            }
            Bitmap bm = new Bitmap(width, height);
            Graphics og = Graphics.FromImage(bm);
            og.DrawImage(image, new Rectangle(0, 0, bm.Width, bm.Height),
                new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            og.Dispose();
            return bm;
        }

        public void Render(Graphics g, System.Drawing.Rectangle bounds)
        {
            // The fill comes first so that text, separator and picture are drawn on top of the
            // highlight.
            if (_selected)
            {
                using (SolidBrush selectedBrush = new SolidBrush(_selectedColor)) g.FillRectangle(selectedBrush, bounds);
            }

            // Text starts at the screen-derived offset, which leaves room for the picture column.
            X = _txtOffsetX;
            
            // With a second line, the two lines sit at one and four sevenths of the height.
            // Integer division happens before the multiply, so a 45-pixel row gives offsets 6 and
            // 24.
            if (_secondarytext != "")
            {
                Y = bounds.Y + bounds.Height / 7;
                g.DrawString(_maintext, _mainfont, Brushes.Black, X, Y + 1F);

                Y = bounds.Y + bounds.Height / 7 * 4;
                g.DrawString(_secondarytext, _secondaryfont, Brushes.Black, X, Y + 1F);
            }
            else
            {
                // A single line is centred vertically using its measured height.
                Y = bounds.Y + ((bounds.Height - g.MeasureString(_maintext, _mainfont).Height) / 2F);
                g.DrawString(_maintext, _mainfont, Brushes.Black, X, Y + 1F);
            }

            if (_showSeparator)
            {
                // Drawn along the top edge of the row, so each row's line separates it from the
                // row above.
                using (Pen separatorPen = new Pen(_separatorColor)) g.DrawLine(separatorPen, bounds.X, bounds.Y, bounds.Width, bounds.Y);
            }

            if (Image != null)
            {
                // The picture is scaled afresh on every paint and is disposed at the end of this
                // block together with the attributes.
                Bitmap bm = ScalePicture(Image);

                ImageAttributes imga = new ImageAttributes();
                if (_imageTranzparenz)
                {
                    // The colour key is the scaled bitmap's corner pixel, so every pixel of that
                    // exact colour anywhere in the picture disappears too.
                    imga.SetColorKey(bm.GetPixel(0, 0), bm.GetPixel(0, 0));
                }

                // Centres the picture horizontally in a _picturesize-wide slot starting
                // _imageOffsetX from the row's left edge, and vertically in the row. For example,
                // a 39x19 picture in a 45-high row at Y 0 lands 13 pixels down.
                Rectangle dest = new Rectangle(bounds.X + _imageOffsetX + (_picturesize - bm.Width) / 2,
                    bounds.Y + (bounds.Height - bm.Height) / 2, bm.Width, bm.Height);
                g.DrawImage(bm, dest, 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, imga);

                if (_imageFrame)
                {
                    // The frame follows dest, so it hugs the scaled picture rather than the full
                    // square slot.
                    using (Pen framePen = new Pen(_imageFrameColor)) g.DrawRectangle(framePen, dest);
                }
                imga.Dispose();
                bm.Dispose();
            }
        }
    }
}
