// Stand-in for MichyPrima.ManilaDotNetSDK, the Manila look-alike UI kit, which can't be had.
// Plain WinForms: a list control that paints its own items, the items the program puts in it,
// a few standard-control look-alikes and a modal message box.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MichyPrima.ManilaDotNetSDK
{
	// A vertically scrolling list of items, stacked in the order added; dragging scrolls it,
	// a press and release on an item is handed to that item in the item's own coordinates.
	public class KListControl : Control
	{
		public interface IKListItem
		{
			KListControl Parent { get; set; }
			Rectangle Bounds { get; set; }
			int Height { get; }
			int YIndex { get; set; }
			bool Selected { get; set; }
			void Render(Graphics g, Rectangle bounds);
			void OnMouseDown(int x, int y, ref bool doScroll);
			void OnMouseUp(int x, int y, bool isSamePoint);
			void OnMouseMove(int x, int y);
		}

		ArrayList items = new ArrayList();
		int offset;
		Point down;
		int downOffset;
		IKListItem pressed;
		bool scroll;

		public KListControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			BackColor=Color.White;
		}

		public void AddItem(IKListItem item)
		{
			item.Parent=this;
			item.Bounds=new Rectangle(0, Bottom, Width, item.Height);
			items.Add(item);
			Invalidate();
		}

		// The bottom of the last item: where the next one goes, and how far the list scrolls.
		int Bottom
		{
			get { return items.Count==0 ? 0 : ((IKListItem)items[items.Count - 1]).Bounds.Bottom; }
		}

		public void Clear()
		{
			items.Clear();
			offset=0;
			Invalidate();
		}

		public void Invalidate(IKListItem item)
		{
			Rectangle r = item.Bounds;
			r.Offset(0, -offset);
			Invalidate(r);
		}

		protected override void OnResize(EventArgs e)
		{
			foreach ( IKListItem item in items )
				item.Bounds=new Rectangle(0, item.Bounds.Y, Width, item.Height);
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			foreach ( IKListItem item in items ) {
				Rectangle r = item.Bounds;
				r.Offset(0, -offset);
				if ( r.IntersectsWith(e.ClipRectangle) )
					item.Render(e.Graphics, r);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			down=e.Location;
			downOffset=offset;
			scroll=true;
			pressed=null;
			foreach ( IKListItem item in items ) {
				if ( item.Bounds.Contains(e.X, e.Y + offset) )
					pressed=item;
			}
			if ( pressed!=null )
				pressed.OnMouseDown(e.X, e.Y + offset - pressed.Bounds.Y, ref scroll);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if ( e.Button!=MouseButtons.Left )
				return;
			if ( pressed!=null )
				pressed.OnMouseMove(e.X, e.Y + offset - pressed.Bounds.Y);
			if ( scroll ) {
				offset=Math.Max(0, Math.Min(downOffset - (e.Y - down.Y), Bottom - Height));
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			IKListItem item = pressed;
			pressed=null;
			if ( item!=null )
				item.OnMouseUp(e.X, e.Y + offset - item.Bounds.Y, e.Location==down);
		}
	}

	// What the kit's list items share: their place in the list and the repaint of a changed item.
	public abstract class KListItemBase : KListControl.IKListItem
	{
		protected static readonly Font MainFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
		protected static readonly Font SecondaryFont = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);
		protected string text = "";
		protected string secondaryText = "";

		public KListControl Parent { get; set; }
		public Rectangle Bounds { get; set; }
		public int YIndex { get; set; }
		public bool Selected { get; set; }

		public virtual int Height
		{
			get { return Screen.PrimaryScreen.Bounds.Height * 94 / 1000; }
		}

		protected void Set<T>(ref T field, T value)
		{
			field=value;
			if ( Parent!=null )
				Parent.Invalidate(this);
		}

		// Main text above the secondary one, from x = left.
		protected void DrawTexts(Graphics g, Rectangle b, int left, Color color)
		{
			using ( SolidBrush brush = new SolidBrush(color) )
				g.DrawString(text, MainFont, brush, b.X + left, b.Y + b.Height / 7);
			g.DrawString(secondaryText, SecondaryFont, Brushes.Gray, b.X + left, b.Y + b.Height * 4 / 7);
			g.DrawLine(Pens.LightGray, b.X, b.Bottom - 1, b.Right, b.Bottom - 1);
		}

		public abstract void Render(Graphics g, Rectangle bounds);

		public void OnMouseDown(int x, int y, ref bool doScroll)
		{
			doScroll=true;
		}

		public void OnMouseMove(int x, int y)
		{
		}

		public void OnMouseUp(int x, int y, bool isSamePoint)
		{
			if ( isSamePoint )
				Clicked(x);
		}

		protected virtual void Clicked(int x)
		{
		}
	}

	// An item with a main and a secondary line of text.
	public abstract class KListTextItem : KListItemBase
	{
		public string MainText
		{
			get { return text; }
			set { Set(ref text, value); }
		}

		public string SecondaryText
		{
			get { return secondaryText; }
			set { Set(ref secondaryText, value); }
		}
	}

	// A check box with two lines of text and an optional picture. A click raises OnClick only;
	// a change of Checked raises StatusChanged.
	public class ManilaPanelCheckBoxItem : KListTextItem
	{
		public delegate void OnClickEventHandler(object sender);
		public delegate void StatusChangedEventHandler(object sender, bool Checked);
		public event OnClickEventHandler OnClick;
		public event StatusChangedEventHandler StatusChanged;

		bool _checked;
		Image image;

		public Image Image
		{
			get { return image; }
			set { Set(ref image, value); }
		}

		public bool Checked
		{
			get { return _checked; }
			set
			{
				if ( _checked==value )
					return;
				Set(ref _checked, value);
				if ( StatusChanged!=null )
					StatusChanged(this, value);
			}
		}

		public override void Render(Graphics g, Rectangle b)
		{
			int size = b.Height / 3;
			Rectangle box = new Rectangle(b.X + size / 2, b.Y + size, size, size);
			g.DrawRectangle(Pens.Black, box);
			if ( _checked )
				g.FillRectangle(Brushes.Green, Rectangle.Inflate(box, -3, -3));
			if ( image!=null )
				g.DrawImage(image, new Rectangle(b.Right - image.Width - 4, b.Y + (b.Height - image.Height) / 2, image.Width, image.Height));
			DrawTexts(g, b, size * 2, Color.Black);
		}

		protected override void Clicked(int x)
		{
			if ( OnClick!=null )
				OnClick(this);
		}
	}

	public class ManilaOnOffSwitch
	{
		public enum Status { Off, On }
	}

	// Two lines of text and an on/off switch at the right: a click on the switch flips it and
	// raises StatusChanged, a click elsewhere raises OnClick.
	public class ManilaPanelOnOffItem : KListTextItem
	{
		public enum Status { Off, On }
		public delegate void OnClickEventHandler(object Sender);
		public delegate void StatusChangedEventHandler(ManilaOnOffSwitch.Status Status);
		public event OnClickEventHandler OnClick;
		public event StatusChangedEventHandler StatusChanged;

		Status status;
		bool enabled = true;

		public Status CurrentStatus
		{
			get { return status; }
			set { Set(ref status, value); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { Set(ref enabled, value); }
		}

		Rectangle Switch(Rectangle b)
		{
			return new Rectangle(b.Right - b.Height * 2, b.Y + b.Height / 4, b.Height * 3 / 2, b.Height / 2);
		}

		public override void Render(Graphics g, Rectangle b)
		{
			Rectangle sw = Switch(b);
			g.FillRectangle(!enabled ? Brushes.LightGray : status==Status.On ? Brushes.Green : Brushes.DarkGray, sw);
			g.DrawString(status.ToString().ToUpper(), MainFont, Brushes.White, sw.X + 4, sw.Y + 2);
			DrawTexts(g, b, 10, enabled ? Color.Black : Color.Gray);
		}

		protected override void Clicked(int x)
		{
			if ( x >= Switch(new Rectangle(0, 0, Bounds.Width, Bounds.Height)).X ) {
				if ( !enabled )
					return;
				CurrentStatus=status==Status.On ? Status.Off : Status.On;
				if ( StatusChanged!=null )
					StatusChanged((ManilaOnOffSwitch.Status)status);
			}
			else if ( OnClick!=null )
				OnClick(this);
		}
	}

	// Two lines of text and a button at the right, ButtonWidthFactor percent of the width wide;
	// a click on the button raises OnClick.
	public class ManilaPanelExtButtonItem : KListTextItem
	{
		public delegate void OnClickEventHandler(object sender);
		public event OnClickEventHandler OnClick;

		string buttonText = "";
		int buttonWidthFactor = 30;
		bool showSeperator = true;

		public string ButtonText
		{
			get { return buttonText; }
			set { Set(ref buttonText, value); }
		}

		public int ButtonWidthFactor
		{
			get { return buttonWidthFactor; }
			set { Set(ref buttonWidthFactor, value); }
		}

		public bool ShowSeperator
		{
			get { return showSeperator; }
			set { Set(ref showSeperator, value); }
		}

		Rectangle Button(Rectangle b)
		{
			int width = b.Width * buttonWidthFactor / 100;
			return new Rectangle(b.Right - width - 6, b.Y + b.Height / 5, width, b.Height * 3 / 5);
		}

		public override void Render(Graphics g, Rectangle b)
		{
			Rectangle button = Button(b);
			DrawTexts(g, b, 10, Color.Black);
			if ( !showSeperator )
				g.DrawLine(Pens.White, b.X, b.Bottom - 1, b.Right, b.Bottom - 1);
			g.FillRectangle(Brushes.Gainsboro, button);
			g.DrawRectangle(Pens.DimGray, button);
			g.DrawString(buttonText, MainFont, Brushes.Black, button.X + 4, button.Y + 4);
		}

		protected override void Clicked(int x)
		{
			if ( x >= Button(new Rectangle(0, 0, Bounds.Width, Bounds.Height)).X && OnClick!=null )
				OnClick(this);
		}
	}

	// A group header bar: text at the left, a count at the right.
	public class ManilaPanelGroupSeparatorItem : KListItemBase
	{
		Color rightTextColor = Color.Black;
		Color foreColor = Color.Black;

		public string Text_left
		{
			get { return text; }
			set { Set(ref text, value); }
		}

		public string Text_right
		{
			get { return secondaryText; }
			set { Set(ref secondaryText, value); }
		}

		public Color RightTextColor
		{
			get { return rightTextColor; }
			set { Set(ref rightTextColor, value); }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { Set(ref foreColor, value); }
		}

		public override int Height
		{
			get { return base.Height / 2; }
		}

		public override void Render(Graphics g, Rectangle b)
		{
			g.FillRectangle(Brushes.SteelBlue, b);
			using ( SolidBrush brush = new SolidBrush(foreColor) )
				g.DrawString(text, MainFont, brush, b.X + 6, b.Y + 4);
			SizeF right = g.MeasureString(secondaryText, MainFont);
			using ( SolidBrush brush = new SolidBrush(rightTextColor) )
				g.DrawString(secondaryText, MainFont, brush, b.Right - right.Width - 6, b.Y + 4);
		}
	}

	// A thin separator line with an optional text.
	public class ManilaPanelSeparatorItem : KListItemBase
	{
		public string Text
		{
			get { return text; }
			set { Set(ref text, value); }
		}

		public override int Height
		{
			get { return base.Height / 3; }
		}

		public override void Render(Graphics g, Rectangle b)
		{
			g.DrawLine(Pens.Gray, b.X, b.Y + 1, b.Right, b.Y + 1);
			g.DrawString(text, SecondaryFont, Brushes.Gray, b.X + 6, b.Y + 4);
		}
	}

	// The title bar.
	public class ManilaHeader : Label
	{
		public ManilaHeader()
		{
			BackColor=Color.Black;
			ForeColor=Color.White;
			Font=new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
			TextAlign=ContentAlignment.MiddleLeft;
			Height=48;
		}
	}

	public class ManilaButton : Button
	{
	}

	public class ManilaTrackBar : TrackBar
	{
	}

	public class ManilaNewTextBox : TextBox
	{
		public delegate void TextChangedEventHandler(object sender, EventArgs e);
		public new event TextChangedEventHandler TextChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if ( TextChanged!=null )
				TextChanged(this, e);
		}
	}

	public class ManilaCheckBox : CheckBox
	{
		public delegate void CheckStateChangedEventHandler(bool Checked);
		public new event CheckStateChangedEventHandler CheckStateChanged;

		protected override void OnCheckStateChanged(EventArgs e)
		{
			base.OnCheckStateChanged(e);
			if ( CheckStateChanged!=null )
				CheckStateChanged(Checked);
		}
	}

	// A modal box with the caption, the text and one button per given text; the first button answers OK.
	public static class ManilaMessageBoxHelper
	{
		public enum Result { OK, Cancel }

		public static Result MessageBoxShow(string caption, string text, params string[] buttons)
		{
			using ( Form box = new Form() ) {
				box.Text=caption;
				box.FormBorderStyle=FormBorderStyle.FixedDialog;
				box.StartPosition=FormStartPosition.CenterScreen;
				box.ClientSize=new Size(440, 260);
				FlowLayoutPanel row = new FlowLayoutPanel();
				row.Dock=DockStyle.Bottom;
				row.Height=50;
				row.FlowDirection=FlowDirection.RightToLeft;
				for ( int i = buttons.Length - 1; i >= 0; i-- ) {
					Button button = new Button();
					button.Text=buttons[i];
					button.AutoSize=true;
					button.DialogResult=i==0 ? DialogResult.OK : DialogResult.Cancel;
					row.Controls.Add(button);
				}
				Label label = new Label();
				label.Text=caption + "\r\n" + text;
				label.Dock=DockStyle.Fill;
				label.Padding=new Padding(10);
				box.Controls.Add(label);
				box.Controls.Add(row);
				return box.ShowDialog()==DialogResult.OK ? Result.OK : Result.Cancel;
			}
		}
	}
}
