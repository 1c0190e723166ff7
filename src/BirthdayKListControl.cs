/*
 * Builds the birthday and anniversary list on a KListControl. birthdayContact copies a Pocket
 * Outlook Contact and works out the date its event falls on this year. BirthdayKListControl turns
 * each contact into a panel item. It fills in a name from a configured pattern, the days
 * remaining, the age and a scaled picture, and gives each item the next YIndex from a shared
 * counter. The items go into _items or _categoryItems, and a group header shows their counts.
 * AddGroupHeader must run before any header text or count call, since those write to the header it
 * creates. The two comparers sort by this year's date or by setting name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsMobile.PocketOutlook;

using VAkos;

using MichyPrima.ManilaDotNetSDK;

namespace ManilaBirthday
{
	#region Classes

	/// <summary>
	/// Only None is declared. Both comparers sort ascending when the direction is None and
	/// descending for any other value.
	/// </summary>
	public enum SortDirection { None }

	public delegate string LanguageReadDelegate(string key, string word);

	public delegate void ItemOnClickDelegate(object sender);

	#region birthdayContact

	/// <summary>
	/// Holds the fields of a Contact that the list needs. Birthday holds either the birthday or the
	/// anniversary date, and the Anniversary flag says which.
	/// </summary>
	public class birthdayContact
	{
		public string LastName = "";
		public string FirstName = "";
		public System.Drawing.Image Picture = null;
		public DateTime Birthday;
		public DateTime BirthdayThisYear;
		public bool Anniversary;
		public int Age;
		public string[] Categories;

		public ItemId ItemId;
		string s;

		public birthdayContact(Contact c, bool anniversary)
		{
			this.LastName = c.LastName;
			this.FirstName = c.FirstName;
			// An empty category string still splits into one empty entry. Entries keep any spaces
			// after commas, so AddBirthdayPanelItem trims them before looking them up.
			this.Categories = c.Categories.Split(',');
			// If reading the picture throws, Picture stays null and the item is later shown
			// without an image.
			try {
				this.Picture=c.Picture;
			}
			catch { }
			if ( anniversary ) {
				this.Birthday=c.Anniversary;
			}
			else {
				this.Birthday=c.Birthday;
			}
			this.Anniversary=anniversary;
			// A 29 February date cannot be built in a non-leap year, so the fallback moves it back
			// one day to 28 February.
			try {
				this.BirthdayThisYear=new DateTime(DateTime.Today.Year, Birthday.Month, Birthday.Day);
			}
			catch {
				this.BirthdayThisYear=new DateTime(DateTime.Today.Year, Birthday.Month, Birthday.Day - 1);
			}
			ItemId=c.ItemId;
		}

		/// <summary>
		/// Splits the ItemId text after its sixth character and appends 1 for an anniversary or 0
		/// for a birthday. For example, "ABCDEFGH" becomes "ABCDEF_GH_0". The ItemId text needs at
		/// least six characters, or Substring throws.
		/// </summary>
		public string strID()
		{
			s=ItemId.ToString();
			return s.Substring(0, 6) + "_" + s.Substring(6) + "_" + (this.Anniversary ? "1" : "0");
		}
	}
	#endregion

	#region BirthdayContactComparer classes

	public class BirthdayContactComparer : IComparer
	{
		SortDirection m_direction;

		public BirthdayContactComparer()
		{
		}

		public BirthdayContactComparer(SortDirection direction)
		{
			m_direction=direction;
		}

		/// <summary>
		/// Nulls are handled before the casts. With None, a null sorts before any contact. Non-null
		/// arguments must be birthdayContact, or the cast throws.
		/// </summary>
		int IComparer.Compare(Object x, Object y)
		{
			if ( x==null && y==null ) {
				return 0;
			}

			if ( x==null && y!=null ) {
				if ( m_direction!=SortDirection.None ) {
					return 1;
				}
				else {
					return -1;
				}
			}
			else if ( x!=null && y==null ) {
				if ( m_direction!=SortDirection.None ) {
					return -1;
				}
				else {
					return 1;
				}
			}

			birthdayContact vb1 = (birthdayContact)x;
			birthdayContact vb2 = (birthdayContact)y;

			// Sorting uses only the month and day through BirthdayThisYear, so the birth year
			// plays no part in the order.
			if ( m_direction==SortDirection.None ) {
				return vb1.BirthdayThisYear.CompareTo(vb2.BirthdayThisYear);
			}
			else {
				return vb2.BirthdayThisYear.CompareTo(vb1.BirthdayThisYear);
			}
		}
	}

	#endregion

	#region LanguageComparer classes

	public class LanguageComparer : IComparer
	{
		SortDirection m_direction;

		public LanguageComparer()
		{
		}

		public LanguageComparer(SortDirection direction)
		{
			m_direction=direction;
		}

		/// <summary>
		/// Casting null to ConfigSetting is allowed, so the casts can come before the null checks.
		/// Items are ordered by Name, reversed for any direction other than None.
		/// </summary>
		int IComparer.Compare(Object x, Object y)
		{
			ConfigSetting cs1 = (ConfigSetting)x;
			ConfigSetting cs2 = (ConfigSetting)y;

			if ( cs1==null && cs2==null ) {
				return 0;
			}
			if ( cs1==null && cs2!=null ) {
				if ( m_direction!=SortDirection.None ) {
					return 1;
				}
				else {
					return -1;
				}
			}
			else if ( cs1!=null && cs2==null ) {
				if ( m_direction!=SortDirection.None ) {
					return -1;
				}
				else {
					return 1;
				}
			}

			if ( m_direction!=SortDirection.None ) {
				return cs2.Name.CompareTo(cs1.Name);
			}
			else {
				return cs1.Name.CompareTo(cs2.Name);
			}
		}
	}

	#endregion

	#region BirthdayKListControl

	public class BirthdayKListControl : KListControl
	{
		/// <summary>
		/// Looks up a translated text by key, with the second argument given as the default English
		/// wording.
		/// </summary>
		public LanguageReadDelegate LanguageRead;
		public ItemOnClickDelegate ItemOnClick;

		public bool categoryFilterAktiv = false;

		ArrayList _items = null;
		ArrayList _categoryItems = null;

		/// <summary>
		/// Gives the next YIndex to hand out. Every AddItem overload and both Add…PanelItem methods
		/// use it and then advance it. Clear sets it to 0.
		/// </summary>
		int _lastItem = 1;

		bool _fromBeginning;
		bool _showRemainingDays;
		bool _RemainingDaysBeforeName;

		ManilaPanelGroupSeparatorItem _groupheader;

		int _picturesize;

		/// <summary>
		/// AddBirthdayPanelItem checks contact categories against htSelectedCategories by key.
		/// </summary>
		public System.Collections.Hashtable htSelectedCategories = new System.Collections.Hashtable();
		public System.Collections.Hashtable htSearchCategories = new System.Collections.Hashtable();

		Xmlconfig cfg;
		Graphics g;
		/// <summary>
		/// Used only to measure whether the main text plus the days remaining fits on one line.
		/// </summary>
		Font _mainTextFont = new Font("Helvetica Neue OTS", 9, FontStyle.Regular);
		int _txtOffsetX = 70;
		/// <summary>
		/// Today's date with no time, fixed when the control is constructed. The day counts and
		/// ages below are worked out from it.
		/// </summary>
		DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

		public BirthdayKListControl(Xmlconfig cfg, Graphics g)
		{
			// Adds a throwaway item only to read its height, then clears it. For example, a height
			// of 80 with a ratio of 75 gives pictures of 60 pixels.
			BirthdayPanelItem bpi = new BirthdayPanelItem(new birthdayContact(new Contact(), false));
			base.AddItem(bpi);
			_picturesize=bpi.Bounds.Height * bpi.ImageSizeratio / 100;
			base.Clear();

			_items=new ArrayList();
			_categoryItems=new ArrayList();

			this.cfg=cfg;
			this.g=g;

			// Sets the left text offset used in the width check for 480- and 240-pixel-wide
			// screens. Any other width keeps 70.
			switch ( System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width ) {
				case 480:
					_txtOffsetX=70;
					break;
				case 240:
					_txtOffsetX=35;
					break;
				default:
					break;
			}
		}
		public int Lastitem
		{
			get { return _lastItem; }
			set { _lastItem=value; }
		}

		public ArrayList Items
		{
			get { return _items; }
		}

		public ArrayList CategoryItems
		{
			get { return _categoryItems; }
		}

		public bool FromBeginning
		{
			set { _fromBeginning=value; }
			get { return _fromBeginning; }
		}

		public bool ShowRemainingDays
		{
			set { _showRemainingDays=value; }
			get { return _showRemainingDays; }
		}

		public bool RemainingDaysBeforeName
		{
			set { _RemainingDaysBeforeName=value; }
			get { return _RemainingDaysBeforeName; }
		}

		public void AddGroupHeader()
		{
			_groupheader=new ManilaPanelGroupSeparatorItem();
			_groupheader.Text_left="";
			_groupheader.Text_right="";
			this.AddItem(_groupheader);
		}

		public void GroupHeaderText(string text)
		{
			_groupheader.Text_left=text;
		}

		public void GroupHeaderCount(int count)
		{
			_groupheader.Text_right="(" + count + ")";
		}

		/// <summary>
		/// When selected is true, the header reads "( checked / shown / total )". CountShownItems
		/// casts every stored item to BirthdayPanelCheckBoxItem, so that form needs _items to hold
		/// only checkbox items. Otherwise the header shows the total, in red while the category
		/// filter is on.
		/// </summary>
		public void UpdateHeaderCount(bool selected)
		{
			if ( selected ) {
				_groupheader.Text_right="( " + CountSelectedItems() + " / " + CountShownItems() + " / " + _items.Count + " )";
			}
			else {
				_groupheader.RightTextColor=categoryFilterAktiv ? Color.Red : Color.Black;
				_groupheader.Text_right="(" + _items.Count + ")";
			}
		}

		public int CountSelectedCategories()
		{
			int count = 0;
			foreach ( CategoryPanelCheckBoxItem cpcItem in _categoryItems ) {
				if ( cpcItem.Checked )
					++count;
			}
			return count;
		}

		public int CountSelectedItems()
		{
			int count = 0;
			foreach ( ManilaPanelCheckBoxItem vbpcItem in _items ) {
				if ( vbpcItem.Checked )
					++count;
			}
			return count;
		}

		/// <summary>
		/// The foreach casts each entry to BirthdayPanelItem, so this only works while _items holds
		/// that item type.
		/// </summary>
		public int CountItems()
		{
			int count = 0;
			foreach ( BirthdayPanelItem item in _items ) {
				++count;
			}
			return count;
		}

		public int CountShownItems()
		{
			int count = 0;
			foreach ( BirthdayPanelCheckBoxItem item in _items ) {
				if ( item.IsShown )
					++count;
			}
			return count;
		}

		public void AddSeperator(ManilaPanelGroupSeparatorItem seperator)
		{
			this.AddItem(seperator);
		}

		/// <summary>
		/// Used for headers and separators. These get a YIndex but are not stored in _items or
		/// _categoryItems, so the counts ignore them.
		/// </summary>
		public void AddItem(IKListItem item)
		{
			item.YIndex=_lastItem++;
			base.AddItem(item);
		}

		public void AddItem(ManilaPanelCheckBoxItem item)
		{
			item.YIndex=_lastItem++;
			_items.Add(item);
			base.AddItem(item);
		}

		public void AddItem(CategoryPanelCheckBoxItem item)
		{
			item.YIndex=_lastItem++;
			_categoryItems.Add(item);
			base.AddItem(item);
		}

		/// <summary>
		/// Scales the image so its longer side equals _picturesize and keeps its aspect ratio. For
		/// example, a 200×100 image with a size of 60 becomes 60×30. A square image takes the else
		/// branch and becomes 60×60.
		/// </summary>
		private Bitmap ScalePicture(Image image)
		{
			int width = _picturesize;
			int height = _picturesize;

			Bitmap _sbmp = new Bitmap(image);
			float ratio;

			if ( image.Width < image.Height ) {
				ratio=(float)image.Width / (float)image.Height;
				width=(int)(ratio * _picturesize);
			}
			else {
				ratio=(float)image.Height / (float)image.Width;
				height=(int)(ratio * _picturesize);
			}

			Bitmap _dbmp = new Bitmap(width, height);
			Graphics grDest = Graphics.FromImage(_dbmp);
			grDest.DrawImage(_sbmp, new Rectangle(0, 0, _dbmp.Width, _dbmp.Height), new Rectangle(0, 0, _sbmp.Width, _sbmp.Height), GraphicsUnit.Pixel);
			grDest.Dispose();
			_sbmp.Dispose();

			return _dbmp;
		}

		/// <summary>
		/// With the category filter on, a contact is added only if one of its trimmed categories is
		/// a key in htSelectedCategories.
		/// </summary>
		public void AddBirthdayPanelItem(birthdayContact cnt)
		{
			bool categoryFound = false;

			string namePattern = "";
			foreach ( string strTmp in cnt.Categories ) {
				if ( htSelectedCategories.Contains(strTmp.Trim()) ) {
					categoryFound=true;
				}
			}

			if ( categoryFilterAktiv ) {
				if ( !categoryFound )
					return;
			}

			try {
				BirthdayPanelItem item = new BirthdayPanelItem(cnt);
				// The item is stored and numbered before its text is built, and it reaches the
				// base list only at the end of the try block.
				_items.Add(item);
				item.YIndex=_lastItem++;
				item.OnClick+=new ManilaPanelNewItem.OnClickEventHandler(Item_OnClick);

				// In the NamePattern setting, %fn, %ln and %fsa become the first name, the last
				// name and the FileAs value of a freshly loaded contact.
				namePattern=cfg.Settings["NamePattern"].Value;
				namePattern=namePattern.Replace("%fn", cnt.FirstName);
				namePattern=namePattern.Replace("%ln", cnt.LastName);
				namePattern=namePattern.Replace("%fsa", new Contact(cnt.ItemId).FileAs);
				item.MainText="  " + namePattern;
				item.SecondaryText="";

				string daysRemain = "";
				// Today's event is marked red. Later this year is blue, with a = y − x. Already
				// passed is green and counts on into next year. For example, at day 300 of a
				// 365-day year, an event on day 10 gives 65 + 10 = 75 days.
				if ( cnt.BirthdayThisYear.CompareTo(System.DateTime.Today) == 0 ) {
					daysRemain="  (" + this.LanguageRead("Today", "today") + ")";
					item.SeparatorColor=Color.Red;
				}
				else {
					int x, y, z, a;
					x=today.DayOfYear;
					y=cnt.BirthdayThisYear.DayOfYear;
					z=new DateTime(today.Year, 12, 31).DayOfYear;

					if ( cnt.BirthdayThisYear.CompareTo(today) == 1 ) {
						a=y - x;
						item.SeparatorColor=Color.Blue;
					}
					else {
						a=(z - x) + y;
						item.SeparatorColor=Color.Green;
					}

					if ( a == 1 ) {
						daysRemain="  (" + this.LanguageRead("inOneDay", "in one day") + ")";
					}
					else {
						daysRemain="  (" + this.LanguageRead("inXXXdays", "in ### days") + ")";
						daysRemain=daysRemain.Replace("###", a.ToString());
					}
				}

				if ( !ShowRemainingDays )
					daysRemain="";

				// If the text, including the offset, fits the screen width, the days go before or
				// after the name. Otherwise they move to the secondary line.
				float widthMainText = _txtOffsetX + g.MeasureString(item.MainText + daysRemain, _mainTextFont).Width;
				if ( widthMainText < System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width ) {
					if ( RemainingDaysBeforeName ) {
						item.MainText=daysRemain + item.MainText;
					}
					else {
						item.MainText+=daysRemain;
					}
				}
				else {
					item.SecondaryText=daysRemain;
				}

				int age;

				// Suppose the years differ by 30. Once this year's date has passed, the age shows
				// 31, the next one coming, unless FromBeginning is set, which keeps it at 30. On
				// or before the date, the age is 30.
				if ( today.CompareTo(cnt.BirthdayThisYear) == 1 ) {
					age=today.Year - cnt.Birthday.Year + (FromBeginning ? 0 : 1);
				}
				else {
					age=today.Year - cnt.Birthday.Year;
				}

				item.SecondaryText=item.SecondaryText + "   " + cnt.Birthday.ToShortDateString().Replace("\\0.", "");

				// Anniversaries show the count only when ShowAnniversaryCountOnOff is set, and
				// birthdays show the age only when ShowAgeOnOff is set.
				if ( cnt.Anniversary ) {
					if ( cfg.Settings["ShowAnniversaryCountOnOff"].boolValue ) {
						item.SecondaryText=item.SecondaryText + " - (" + age + ") " + this.LanguageRead("Anniversary", "Anniversary");
					}
				}
				else {
					if ( cfg.Settings["ShowAgeOnOff"].boolValue ) {
						item.SecondaryText=item.SecondaryText + " - " + age + " " + this.LanguageRead("Years", "Years");
					}
				}

				cnt.Age=age;

				if ( cnt.Picture != null ) {
					item.Image=ScalePicture(cnt.Picture);
				}

				base.AddItem(item);
			}
			catch ( System.Exception exp ) {
				MessageBox.Show(exp.ToString(), "Error:" + cnt.FirstName + " " + cnt.LastName);
			}
		}

		/// <summary>
		/// The checkbox version has no category filter and no days remaining, and it always shows
		/// the age. It marks the item as shown once it is in the list.
		/// </summary>
		public void AddBirthdayPanelCheckBoxItem(birthdayContact cnt)
		{
			string namePattern = "";

			try {
				BirthdayPanelCheckBoxItem item = new BirthdayPanelCheckBoxItem(cnt);
				_items.Add(item);
				item.YIndex=_lastItem++;
				item.OnClick+=new ManilaPanelCheckBoxItem.OnClickEventHandler(CheckBoxItem_OnClick);
				item.StatusChanged+=new ManilaPanelCheckBoxItem.StatusChangedEventHandler(item_CheckBoxStatusChanged);

				namePattern=cfg.Settings["NamePattern"].Value;
				namePattern=namePattern.Replace("%fn", cnt.FirstName);
				namePattern=namePattern.Replace("%ln", cnt.LastName);
				namePattern=namePattern.Replace("%fsa", new Contact(cnt.ItemId).FileAs);

				item.MainText="  " + namePattern;

				int age;
				if ( today.CompareTo(cnt.BirthdayThisYear) == 1 ) {
					age=today.Year - cnt.Birthday.Year + (FromBeginning ? 0 : 1);
				}
				else {
					age=today.Year - cnt.Birthday.Year;
				}

				if ( cnt.Anniversary ) {
					item.SecondaryText="   " + cnt.Birthday.ToShortDateString() + " - (" + age + ") " + this.LanguageRead("Anniversary", "Anniversary");
				}
				else {
					item.SecondaryText="   " + cnt.Birthday.ToShortDateString() + " - " + age + " " + this.LanguageRead("Years", "Years");
				}

				cnt.Age=age;

				if ( cnt.Picture != null ) {
					item.Image=ScalePicture(cnt.Picture);
				}

				base.AddItem(item);
				item.IsShown=true;
			}
			catch ( System.Exception exp ) {
				MessageBox.Show(exp.ToString(), "Error:" + cnt.FirstName + " " + cnt.LastName);
			}
		}

		/// <summary>
		/// Category items and the base list are always emptied. Stored contact items are kept
		/// unless withStoredItems is true.
		/// </summary>
		public void Clear(bool withStoredItems)
		{
			_lastItem=0;
			if ( withStoredItems )
				_items.Clear();
			_categoryItems.Clear();
			base.Clear();
		}

		/// <summary>
		/// Refreshes the header whenever any checkbox item changes state.
		/// </summary>
		private void item_CheckBoxStatusChanged(object Sender, bool Checked)
		{
			UpdateHeaderCount(true);
		}

		public void CheckBoxItem_OnClick(object Sender)
		{
			BirthdayPanelCheckBoxItem item = Sender as BirthdayPanelCheckBoxItem;
			item.Checked=!item.Checked;
		}

		/// <summary>
		/// Reloads the contact by its ItemId. Its dialog runs on a new thread, so this handler
		/// returns at once.
		/// </summary>
		public void Item_OnClick(object Sender)
		{
			BirthdayPanelItem item = Sender as BirthdayPanelItem;
			Contact cnt = new Contact(item.BirthdayContact.ItemId);
			System.Threading.Thread t1 = new System.Threading.Thread(new System.Threading.ThreadStart(cnt.ShowDialog));
			t1.Start();
		}
	}
	#endregion

	#region BirthdayPanelItem
	public class BirthdayPanelItem : ManilaPanelNewItem
	{
		birthdayContact _birthdayContact;

		public BirthdayPanelItem(birthdayContact BirthdayContact)
		{
			_birthdayContact=BirthdayContact;
		}

		public birthdayContact BirthdayContact
		{
			get { return _birthdayContact; }
		}
	}
	#endregion

	#region BirthdayPanelCheckBoxItem

	public class BirthdayPanelCheckBoxItem : ManilaPanelCheckBoxItem
	{
		birthdayContact _birthdayContact;
		/// <summary>
		/// Counted by CountShownItems. AddBirthdayPanelCheckBoxItem sets it to true after adding
		/// the item.
		/// </summary>
		bool _isShown;

		public BirthdayPanelCheckBoxItem(birthdayContact BirthdayContact)
		{
			_birthdayContact=BirthdayContact;
		}

		public birthdayContact BirthdayContact
		{
			get { return _birthdayContact; }
		}

		public bool IsShown
		{
			set { _isShown=value; }
			get { return _isShown; }
		}
	}
	#endregion

	#region CategoryPanelCheckBoxItem

	/// <summary>
	/// Pairs a checkbox row with the category name it stands for. CountSelectedCategories counts
	/// the checked ones.
	/// </summary>
	public class CategoryPanelCheckBoxItem : ManilaPanelCheckBoxItem
	{
		string _category;

		public CategoryPanelCheckBoxItem(string Category)
		{
			_category=Category;
		}

		public string Category
		{
			get { return _category; }
		}
	}
	#endregion

	#region LanguagePanelCheckBoxItem

	/// <summary>
	/// Pairs a checkbox row with the language name it stands for.
	/// </summary>
	public class LanguagePanelCheckBoxItem : ManilaPanelCheckBoxItem
	{
		string _language;

		public LanguagePanelCheckBoxItem(string Language)
		{
			_language=Language;
		}

		public string Language
		{
			get { return _language; }
		}
	}
	#endregion
	#endregion
}
