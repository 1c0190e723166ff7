/*
 * Reads contacts that have a birthday or anniversary from the Pocket Outlook store and lists them
 * either from January or rotated so today's date comes first. It also lets the user create or
 * delete all-day calendar appointments for chosen contacts. One form and one list control serve
 * every screen: each screen handler clears the list, fills it with its own items and swaps
 * this.Menu. The flags _search, _calendarEntriesActive and _categorySearchActive decide which path
 * the shared rebuild methods buildList and buildCheckBoxList take. Settings and UI text come from
 * XML files in the executable's folder, and the constructor loads them before fillContacts reads
 * contacts and buildList draws the first list. Appointments made here carry the category
 * "ManilaBirthday" and a body marker with the contact's strID, and every later lookup,
 * preselection and deletion searches for that pair.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using MichyPrima.ManilaDotNetSDK;
using VAkos;
using System.Xml;
using System.IO;
using System.Reflection;


namespace ManilaBirthday
{
    public partial class frmManilaBirthday : Form
    {
        #region Variablen
        /// <summary>
        /// Line break used when composing message box texts and the custom subject legend.
        /// </summary>
        const string nl = "\r\n";
        /// <summary>
        /// Title bar docked at the top. Each screen rewrites its Text, and clicking it switches the
        /// window between maximized and normal.
        /// </summary>
        private MichyPrima.ManilaDotNetSDK.ManilaHeader ManilaBirthdayHeader;
        /// <summary>
        /// The single list control used by every screen: the birthday list, the calendar-entry
        /// check boxes, both category filters, settings, subject, name and language choices. It
        /// also owns the category sets htSelectedCategories and htSearchCategories that the filters
        /// read.
        /// </summary>
        private BirthdayKListControl birthdayKListControl;
        /// <summary>
        /// Search box. It is in the form's Controls only while search mode is on, because
        /// ShowSearch adds it and HideSearch removes it.
        /// </summary>
        private MichyPrima.ManilaDotNetSDK.ManilaNewTextBox birthdaySearch;
		/// <summary>
		/// Small square button placed over the right end of the search box. The first click clears
		/// the text; a click while the text is empty closes search.
		/// </summary>
		private MichyPrima.ManilaDotNetSDK.ManilaButton birthdaySearchCloseBtn;
		/// <summary>
		/// Empty separator appended as the last item of each list so that it always ends the list.
		/// </summary>
		private MichyPrima.ManilaDotNetSDK.ManilaPanelSeparatorItem _spEnd;
        /// <summary>
        /// Pocket Outlook session kept for the form's lifetime and used to read contacts and to
        /// read, add and delete appointments.
        /// </summary>
        OutlookSession outlookSession = new OutlookSession();
        /// <summary>
        /// Result of the most recent Restrict query in fillContacts; it is overwritten by the
        /// anniversary query when both kinds are enabled.
        /// </summary>
        ContactCollection outlookContacts;
        /// <summary>
        /// Set to January 1 of the current year or to the current moment, following the
        /// from-the-beginning / from-today choice.
        /// </summary>
        private DateTime startDate = new DateTime(DateTime.Now.Year,1,1);
        /// <summary>
        /// birthdayContact objects filled by fillContacts and sorted with BirthdayContactComparer.
        /// buildList and buildCheckBoxList(false) take their entries from here, and both category
        /// screens collect category names from it.
        /// </summary>
        ArrayList contacts = new ArrayList();
        /// <summary>
        /// Date literal appended to the Restrict filters in fillContacts. The constructor builds it
        /// from the culture's short date pattern.
        /// </summary>
        private string pattern = "";
        /// <summary>
        /// Name of the language section used for UI text, which is also a child name under
        /// Languages. The language screen changes it, Settings OK and Quit write it to the config,
        /// and Settings Cancel reloads it.
        /// </summary>
        private string language = "English";
        /// <summary>
        /// True lists the whole year in stored order; false starts at today and moves earlier
        /// entries to the end of the list.
        /// </summary>
        private bool fromBeginning = false;
		/// <summary>
		/// Whether fillContacts queries birthdays; toggled by the menu and stored on Quit.
		/// </summary>
		private bool showBirthdays = false;
        /// <summary>
        /// Whether fillContacts queries anniversaries; toggled by the menu and stored on Quit.
        /// </summary>
        private bool showAnniversaries = false;
		/// <summary>
		/// Working value of the category filter switch. The switch on the category filter screen
		/// writes it, and only that screen's OK copies it to the list control and the config.
		/// </summary>
		private bool _categoryFilterActive = false;
		/// <summary>
		/// True while the calendar-entries screen is shown. Search events then rebuild the
		/// check-box list instead of the birthday list.
		/// </summary>
		private bool _calendarEntriesActive = false;
        /// <summary>
        /// Whether the calendar-entries list is limited to htSearchCategories. It is reset whenever
        /// the calendar-entries screen is opened and is not persisted.
        /// </summary>
        private bool _categorySearchActive = false;
		/// <summary>
		/// True while the search box is shown. It makes buildList and buildCheckBoxList filter the
		/// items already in the list instead of building them anew.
		/// </summary>
		private bool _search = false; 
		/// <summary>
		/// Application settings file. It is read throughout and saved on Quit and on OK of the
		/// settings, category filter and reminder dialogs.
		/// </summary>
		private Xmlconfig cfg;
        /// <summary>
        /// UI strings: one section per language plus a Languages section whose children describe
        /// each language (NAME, name, CREATOR).
        /// </summary>
        private Xmlconfig lng;
        /// <summary>
        /// Used only in the constructor to read the version text.
        /// </summary>
        private XmlDocument ver;
        /// <summary>
        /// Folder of the executable ending with a separator, so file names can be appended
        /// directly.
        /// </summary>
        private string installPath;
		/// <summary>
		/// Full path of the settings file, reused by every cfg.Save call.
		/// </summary>
		private string configFile;
        /// <summary>
        /// Full path of the language file, reused when missing translations are added and saved.
        /// </summary>
        private string languageFile;
        /// <summary>
        /// Shown after the title when ShowVersionOnTitelOnOff is on, and in the about box.
        /// </summary>
        private string Version = "";
        #endregion Variablen

		#region Einstellungen

        #region Seite1
        /// <summary>
        /// cb1 to cb7 are recreated by the subject screen (all seven) and by the name screen (cb1
        /// to cb3). They therefore refer to whichever screen was built last, and the OK and status
        /// handlers of each screen read them on that basis.
        /// </summary>
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb1;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb2;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb3;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb4;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb5;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb6;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem cb7;
        /// <summary>
        /// Check items of the subject screen. The status handler walks this list to keep exactly
        /// one of them checked.
        /// </summary>
        ArrayList cbSubject = new ArrayList();
        /// <summary>
        /// Check items of the name screen, used the same way by NameCheckBoxItem_StatusChanged.
        /// </summary>
        ArrayList cbName = new ArrayList();
        /// <summary>
        /// Selected subject option key, "cb1" to "cb7". Settings OK stores it as SubjectCheckBox
        /// and turns it into SubjectPattern.
        /// </summary>
        private string subjectCheckBox = "";
        /// <summary>
        /// Selected name option key, "cb1" to "cb3". Settings OK stores it as NameCheckBox and
        /// NamePattern.
        /// </summary>
        private string nameCheckBox = "";
        /// <summary>
        /// Value of subjectCheckBox at the moment the subject screen was opened from settings. The
        /// subject Cancel restores it.
        /// </summary>
        private string subjectCheckBoxOnOpen = "";
        /// <summary>
        /// Value of nameCheckBox at the moment the name screen was opened from settings. The name
        /// Cancel restores it.
        /// </summary>
        private string nameCheckBoxOnOpen = "";
        /// <summary>
        /// The on/off rows of the settings screen are kept as fields because mi_SettingsOK reads
        /// their CurrentStatus after the screen was built.
        /// </summary>
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showAgeOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showAge2OnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showAnniversaryCountOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showRemainingDaysOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showRemainingDaysBeforeNameOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem showPastEntriesOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem busyOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem privatOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem maximizedOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem reminderOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem reminderLEDOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem reminderRepeatOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem reminderVibrateOnOff;
        private MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem ShowVersionOnTitelOnOff;

        /// <summary>
        /// Settings rows with a button whose click opens a sub-screen (language, name, subject,
        /// custom subject).
        /// </summary>
        ManilaPanelExtButtonItem languageSet;
        ManilaPanelExtButtonItem nameSet;
        ManilaPanelExtButtonItem subjectSet;
        ManilaPanelExtButtonItem CustomSubjectSet;
        /// <summary>
        /// Custom subject text box. It is created on the first visit and afterwards only hidden and
        /// shown again, unlike the label and legend, which are rebuilt each time.
        /// </summary>
        MichyPrima.ManilaDotNetSDK.ManilaNewTextBox tbSubjectPattern;
        System.Windows.Forms.Label lb1;
        System.Windows.Forms.TextBox tbPatternDescription;

        #endregion Seite1

        #endregion Einstellungen

        #region Initialize
        /// <summary>
		/// Initialisierung des Fensters
		/// </summary>
        public frmManilaBirthday()
        {

            #region WindowsForm Designer
            // Must run first: every menu item used below and in SetMenuItemText is created here.
            InitializeComponent();
            #endregion WindowsForm Designer

            #region Install Pfad

            // Example: an executable in \Apps\B\ gives installPath "\Apps\B\" with the trailing
            // separator, so "ManilaBirthday_2.xml" can be appended without a join.
            installPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;

            ver = new XmlDocument();
            // XmlDocument.Load throws if the file cannot be read, and the form is then not
            // created.
            ver.Load(installPath + "ManilaBirthday_2.xml");
            XmlNodeList xnl = ver.GetElementsByTagName("version");
            // Only the first <version> element is used; its text gets a leading "v" for the title
            // and about box.
            Version = "v" + xnl[0].InnerText;
            
            languageFile = installPath + "ManilaBirthdayLanguage.xml";
            // Both XML files are opened before the list control is created, because the control
            // receives cfg and asks LanguageRead for its texts.
            lng = new Xmlconfig(languageFile, false);
            
            configFile = installPath + "ManilaBirthdayConfig.xml";
            cfg = new Xmlconfig(configFile, false);
            #endregion Install Pfad

            #region Komponenten
            // The list receives the settings object and a Graphics for this form. It is added
            // before the header and docked Fill, so it takes the space left under the Top-docked
            // header.
            birthdayKListControl = new BirthdayKListControl(cfg, this.CreateGraphics());
            this.Controls.Add(birthdayKListControl);
            // Lets the list control fetch translated text through this form's LanguageRead.
            birthdayKListControl.LanguageRead += new LanguageReadDelegate(LanguageRead);
            birthdayKListControl.Dock = DockStyle.Fill;

            ManilaBirthdayHeader = new MichyPrima.ManilaDotNetSDK.ManilaHeader();
            ManilaBirthdayHeader.Dock = DockStyle.Top;
            // Clicking the header toggles maximized state (ManilaBirthdayHeader_Click).
            ManilaBirthdayHeader.Click += new EventHandler(ManilaBirthdayHeader_Click);

            this.Controls.Add(ManilaBirthdayHeader);

            birthdaySearch = new MichyPrima.ManilaDotNetSDK.ManilaNewTextBox();
            birthdaySearch.Dock = DockStyle.Top;
            birthdaySearch.Click += new EventHandler(birthdaySearch_Click);
            // Every text change rebuilds the visible list for the current screen, so typing
            // filters as you go.
            birthdaySearch.TextChanged += new MichyPrima.ManilaDotNetSDK.ManilaNewTextBox.TextChangedEventHandler(birthdaySearch_TextChanged);
            // Keeps the close button aligned when the search box is laid out again.
            birthdaySearch.Resize += new EventHandler(birthdaySearch_Resize);

			birthdaySearchCloseBtn = new MichyPrima.ManilaDotNetSDK.ManilaButton();
			// The button is square and 4 px lower than the search box. With a 40 px box it is 36 ×
			// 36 px, placed 2 px below the header and 2 px from its right edge, which lines it up
			// inside the search box.
			birthdaySearchCloseBtn.Height = birthdaySearch.Height - 4;
			birthdaySearchCloseBtn.Width = birthdaySearchCloseBtn.Height;
			birthdaySearchCloseBtn.Top = ManilaBirthdayHeader.Bottom + 2;
			birthdaySearchCloseBtn.Left = ManilaBirthdayHeader.Width - birthdaySearchCloseBtn.Width - 2;
			birthdaySearchCloseBtn.Text = "X";
			birthdaySearchCloseBtn.Click += new EventHandler(birthdaySearchCloseBtn_Click);

            // One separator object reused as the trailing item of every list.
            _spEnd = new ManilaPanelSeparatorItem();
            _spEnd.Text = "";
            #endregion Komponenten

            #region Startvorbereitung

            // Menueinstellungen
            this.fromBeginning = cfg.Settings["fromBeginning"].boolValue;
            // The two period menu items act as a pair; exactly one is checked, matching
            // fromBeginning.
            mi_fromToday.Checked = !(fromBeginning);
            mi_fromBeginning.Checked = fromBeginning;
            // The list control needs the period too, because it decides how entries are drawn.
            birthdayKListControl.FromBeginning = fromBeginning;
            
            // Starting list options from config. buildList later overrides ShowRemainingDays with
            // false whenever the list starts at January.
            birthdayKListControl.ShowRemainingDays = cfg.Settings["ShowRemainingDaysOnOff"].boolValue;
            birthdayKListControl.RemainingDaysBeforeName = cfg.Settings["RemainingDaysBeforeNameOnOff"].boolValue;


			// Which kinds of dates fillContacts will query. The menu checks mirror them.
			this.showBirthdays = cfg.Settings["showBirthdays"].boolValue;
            mi_ShowBirthdays.Checked = showBirthdays;
            this.showAnniversaries = cfg.Settings["showAnniversaries"].boolValue;
            mi_ShowAnniversaries.Checked = showAnniversaries;
            mi_CategoryFilter.Checked = cfg.Settings["CategoryFilterActive"].boolValue;
            // Language section to read text from; SetMenuItemText below depends on it being set
            // first.
            language = cfg.Settings["Language"].Value;
            // Option keys for subject and name formats, shown and changed on the settings screen.
            this.subjectCheckBox = cfg.Settings["SubjectCheckBox"].Value;
            this.nameCheckBox = cfg.Settings["NameCheckBox"].Value;

            // Darstellung Fenster
            this.WindowState = (cfg.Settings["MaximizedOnOff"].boolValue) ? FormWindowState.Maximized : FormWindowState.Normal;

            // Kategorien abgleichen
            birthdayKListControl.htSelectedCategories.Clear();
            // Each child of Categories holds one category name, stored as both key and value. A
            // name listed twice would make Hashtable.Add throw, and the OK handler of the category
            // screen writes each checked name only once.
            if (cfg.Settings["Categories"].ChildCount(false) > 0)
            {
                foreach (ConfigSetting cs in cfg.Settings["Categories"].Children())
                {
                    birthdayKListControl.htSelectedCategories.Add(cs.Value,cs.Value);
                }
            }
            // The filter flag is copied into the field, the menu check and the list control so
            // that all three start from the same saved value.
            this._categoryFilterActive = cfg.Settings["CategoryFilterActive"].boolValue;
            this.mi_CategoryFilter.Checked = _categoryFilterActive;
			birthdayKListControl.categoryFilterAktiv = _categoryFilterActive;

            // Same rule as mi_from_Click: January 1 of this year when starting from the beginning,
            // else now.
            if (mi_fromBeginning.Checked)
                startDate = new DateTime(DateTime.Now.Year, 1, 1);
            else
                startDate = DateTime.Now;
            
            // Menu captions are localised only here, after language has been read from the config.
            SetMenuItemText();
            #endregion Startvorbereitung

            #region Kalender füllen
            // Builds the Restrict date literal from the culture's short date pattern by replacing
            // day, month and year tokens with fixed values. Longer tokens go first; replacing "d"
            // before "dd" would turn "dd" into "0101". Example: "dd.MM.yyyy" becomes "01.01.1901"
            // and "M/d/yyyy" becomes "01/01/1901".
            CultureInfo ci = CultureInfo.CurrentCulture;
            pattern = ci.DateTimeFormat.ShortDatePattern;

            pattern = pattern.Replace("dddd", "01");
            pattern = pattern.Replace("ddd", "01");
            pattern = pattern.Replace("dd", "01");
            pattern = pattern.Replace("d", "01");

            // Month tokens, longest first for the same reason. "01" holds no letters, so earlier
            // replacements are never touched again.
            pattern = pattern.Replace("MMMM", "01");
            pattern = pattern.Replace("MMM", "01");
            pattern = pattern.Replace("MM", "01");
            pattern = pattern.Replace("M", "01");
			
			// After "yyyy" is replaced no y remains, so the shorter steps only act on patterns
			// with "yy" or "y". Those also receive the four-digit year, e.g. "d/M/yy" becomes
			// "01/01/1901".
			pattern = pattern.Replace("yyyy", "1901");
			pattern = pattern.Replace("yy", "1901");
			pattern = pattern.Replace("y", "1901");
						
            // Contacts are read before the list is built, because buildList takes its entries only
            // from contacts.
            fillContacts();
            #endregion Kalender füllen

			#region Liste aufbauen
            // Draws the first birthday list with the options set above.
            buildList();
			#endregion Liste aufbauen
            
            
        }
		#endregion Initialize
		
		#region Hilfsfunktionen

        #region Language

        /// <summary>
        /// liesst Ressource aus Sprachfile
        /// </summary>
        /// <param name="key"></param>
        /// <param name="word"></param>
        /// <returns></returns>
        public string LanguageRead(string key, string word)
        {
            // An empty value counts as missing. The caller's English word is stored under English,
            // the file is saved, the user sees a notice naming the key, and SyncLanguages copies
            // the word into every language. The second lookup therefore returns that English word
            // instead of an empty string.
            string languageRead = lng.Settings[language][key].Value;
            if (languageRead == "")
            {
                lng.Settings["English"][key].Value = (word);
                lng.Save(languageFile);
                ManilaMessageBoxHelper.MessageBoxShow("missing translation", "keyword: " + key + "\r\nplease translate and send me\r\nhttp://birthday-forum.example/showthread.php?t=1", "OK");
                SyncLanguages();
                return lng.Settings[language][key].Value;
            }
            // Normal case: the translation exists and is returned unchanged.
            return languageRead;
        }

        /// <summary>
        /// gleicht fehlende Sprachinformationen aus (normalerweise englisches Wort )
        /// Wörter die nicht im englischen Wörterbux vorkommen werden gelöscht.
        /// </summary>
        private void SyncLanguages()
        {
            // Makes English the reference key set in two passes over every language listed under
            // Languages. The first pass fills each key that has no value from the English entry.
            // The second removes keys whose English value is empty. Example: a key present only in
            // one language is dropped, and a key present only in English is copied to all.
            string text = "";
            foreach (ConfigSetting csl in lng.Settings["Languages"].Children())
            {
                foreach (ConfigSetting cse in lng.Settings["English"].Children())
                {
                    // Reads the value of the English key's name in the language section; empty
                    // means missing there.
                    text = lng.Settings[csl.Name][cse.Name].Value;
                    if (text == "") // nicht in der gewünschten Sprach gefunden
                    {
                        lng.Settings[csl.Name][cse.Name].Value = cse.Value;
                    }
                }
            }
            foreach (ConfigSetting csl in lng.Settings["Languages"].Children())
            {
                // Second pass: the language section is walked and checked against English.
                foreach (ConfigSetting cse in lng.Settings[csl.Name].Children())
                {
                    text = lng.Settings["English"][cse.Name].Value;
                    if (text == "")
                    {
                        lng.Settings[csl.Name][cse.Name].Remove();
                    }
                }
            }
            // One save after both passes, so the file is written once per sync.
            lng.Save(languageFile);
        }


        /// <summary>
        /// sortiert Sprachdateien aufsteigend nach keyword
        /// </summary>
        private void SortLanguages()
        {
            // For each listed language, copies its entries into a list, sorts them with
            // LanguageComparer, empties the section and writes the entries back in sorted order.
            // The file is saved after all languages.
            foreach (ConfigSetting csl in lng.Settings["Languages"].Children())
            {
                ArrayList AL = new ArrayList();
                foreach (ConfigSetting cse in lng.Settings[csl.Name].Children())
                {
                    AL.Add(cse);
                }
                AL.Sort(new LanguageComparer());
                lng.Settings[csl.Name].RemoveChildren();
                foreach (ConfigSetting cse in AL)
                {
                    lng.Settings[csl.Name][cse.Name].Value = cse.Value;
                }
            }
            lng.Save(languageFile);
        }
        #endregion Language

        /// <summary>
        /// Sets every menu caption from the language file. Each call passes the English default
        /// that LanguageRead stores when the key is missing. Called at start-up, after a language
        /// change and when settings are confirmed or cancelled.
        /// </summary>
        private void SetMenuItemText()
        {
            #region Manila Birthday

            // The form title stays fixed; only menu captions are translated.
            this.Text = "Manila Birthday";
            mi_Quit.Text = LanguageRead("miQuit", "Quit");
            mi_Menu.Text = LanguageRead("Menu", "Menu");
            mi_BirthdaySearch.Text = LanguageRead("miSearch", "search");
            mi_Refresh.Text = LanguageRead("miRefresh", "refresh");
            mi_fromBeginning.Text = LanguageRead("mifromBeginning", "from the beginning");
            mi_fromToday.Text = LanguageRead("mifromToday", "from Today");
			mi_ShowBirthdays.Text = LanguageRead("miShowBirthdays", "show birthdays");
			mi_ShowAnniversaries.Text = LanguageRead("miShowAnniversaries", "show anniversaries");
            mi_CategoryFilter.Text = LanguageRead("miCategoryFilter", "category filter ...");
            mi_CalendarEntries.Text = LanguageRead("miCalendarEntries", "calendar entries ...");
            mi_Settings.Text = LanguageRead("miSettings", "settings ...");
            mi_about.Text = LanguageRead("miabout", "About");
            #endregion Manila Birthday

            #region CalendarEntries
            // Captions of the calendar-entries menu and its submenus.
            mi_CalendarEntriesBack.Text = LanguageRead("miCalendarEntriesBack", "Back");
            mi_CalendarEntriesMenu.Text = LanguageRead("Menu", "Menu");
            mi_CalendarEntriesSearch.Text = LanguageRead("miSearchText", "search text");
            mi_CalendarEntriesCategorySearch.Text = LanguageRead("miSearchCategory", "search category");

            mi_Select.Text = LanguageRead("miSelect", "select");
            mi_SelectNone.Text = LanguageRead("miSelectNone", "none");
            mi_SelectAll.Text = LanguageRead("miSelectAll", "all");
            mi_SelectAllExisting.Text = LanguageRead("miSelectAllExisting", "all existing entries");
            mi_SelectAllPicture.Text = LanguageRead("miSelectAllPicture", "all with picture");
            mi_SelectAllAnniversaries.Text = LanguageRead("miSelectAllAnniversaries", "all anniversaries");
			mi_SaveSelection.Text = LanguageRead("miSaveSelection", "save selection");
            mi_LoadSelection.Text = LanguageRead("miLoadSelection", "load selection");
            mi_Unselect.Text = LanguageRead("miUnselect", "unselect");
            mi_UnselectAll.Text = LanguageRead("miUnselectAll", "all");
            mi_UnselectAllExisting.Text = LanguageRead("miUnselectAllExisting", "all existing entries");

            mi_MakeEntries.Text = LanguageRead("miMakeEntries", "make entries");
            mi_MakeRecurringEntries.Text = LanguageRead("miMakeRecurringEntries", "recurring");
            mi_MakeEntriesWithAge.Text = LanguageRead("miMakeEntriesWithAge", "non recurring (with age)");

            mi_DeleteEntries.Text = LanguageRead("miDeleteEntries", "delete entries");
            mi_DeleteSelectedEntries.Text = LanguageRead("miDeleteSelectedEntries", "selected");
            mi_DeleteAllExistingEntries.Text = LanguageRead("miDeleteAllExistingEntries", "all existing");
            mi_DeleteAllRecurringEntries.Text = LanguageRead("miDeleteAllRecurringEntries", "all recurring");
            mi_DeleteAllNonRecurringEntries.Text = LanguageRead("miDeleteAllNonRecurringEntries", "all non recurring");

            #endregion CalendarEntries

            #region OK / Cancel
            // Each sub-screen has its own OK/Cancel menu; all of them share the keys OK and
            // Cancel.
            mi_SettingsOK.Text = LanguageRead("OK", "OK");
            mi_SettingsCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_LanguageOK.Text = LanguageRead("OK", "OK");
            mi_LanguageCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_SubjectOK.Text = LanguageRead("OK", "OK");
            mi_SubjectCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_CustomSubjectOK.Text = LanguageRead("OK", "OK");
            mi_CustomSubjectCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_NameOK.Text = LanguageRead("OK", "OK");
            mi_NameCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_CategoriesOK.Text = LanguageRead("OK", "OK");
            mi_CategoriesCancel.Text = LanguageRead("Cancel", "Cancel");
            mi_CalendarEntriesCategoriesOK.Text = LanguageRead("OK", "OK");
            mi_CalendarEntriesCategoriesCancel.Text = LanguageRead("Cancel", "Cancel");
            #endregion OK / Cancel

		}
		#region Fill Contacts
        /// <summary>
		/// Kontakte einlesen
		/// </summary>
		private void fillContacts()
		{
            // Rebuilds contacts from scratch for each enabled kind. A contact with both dates set,
            // with both kinds enabled, is added twice: once with false (birthday) and once with
            // true (anniversary). With both kinds off the list ends up empty.
            Cursor.Current=Cursors.WaitCursor;
            contacts.Clear();

            if (showBirthdays)
            {
                try
                {
                	// Restrict keeps contacts whose Birthday is on or after the date built from
                	// pattern. If the query or reading fails, the catch shows the date string that
                	// was used and ends the application.
                	outlookContacts = outlookSession.Contacts.Items.Restrict("[Birthday] >= " + pattern);
					foreach (Contact c in outlookContacts)
					{
                        
						contacts.Add(new birthdayContact(c,false));
					}
				}
				catch
				{
                    // Shows both the built date literal and the raw culture pattern, so the
                    // failing format is visible, then calls Application.Exit.
                    CultureInfo ci = CultureInfo.CurrentCulture;
                    string ShortDatePattern = ci.DateTimeFormat.ShortDatePattern;
                    
					ManilaMessageBoxHelper.MessageBoxShow("Exception", "ShortDatePattern: " + pattern + nl + ShortDatePattern + "\r\n\r\nsend Info to Autor", "Abort");
					Application.Exit();
				} 
            }
            
            if (showAnniversaries)
            {

                try
                {
                	// Same query for the Anniversary field; these entries are flagged true.
                	outlookContacts = outlookSession.Contacts.Items.Restrict("[Anniversary] >= " + pattern);
					foreach (Contact c in outlookContacts)
					{
                        
						contacts.Add(new birthdayContact(c,true));
					}
                } 
                catch
                {
                    CultureInfo ci = CultureInfo.CurrentCulture;
                    string ShortDatePattern = ci.DateTimeFormat.ShortDatePattern;

                    ManilaMessageBoxHelper.MessageBoxShow("Exception", "ShortDatePattern: " + pattern + nl + ShortDatePattern + "\r\n\r\nsend Info to Autor", "Abort");
                    Application.Exit();
                }
            }
            
            // Birthdays and anniversaries are sorted together. The start-index search in buildList
            // relies on this order.
            contacts.Sort(new BirthdayContactComparer());

            
            // Restores the normal cursor set at the top.
            Cursor.Current=Cursors.Default;
		}
		#endregion Fill Contacts

		#region Build List
        /// <summary>
		/// Liste aufbauen im Geburtstagsmodus
		/// </summary>
		private void buildList()
		{
            // Shows a wait cursor while the list is rebuilt.
            Cursor.Current = Cursors.WaitCursor;
            
            // In search mode the items already in the control are filtered. Otherwise the list is
            // reset and its period, remaining-day display and title are recomputed.
            if (_search)
            {
                birthdayKListControl.Clear(false);
            }
            else
            {
                birthdayKListControl.Clear(true);

                birthdayKListControl.FromBeginning = fromBeginning;
                // Remaining-day counts are shown only when the list starts at today; from January
                // they are turned off regardless of the setting.
                if (fromBeginning)
                    birthdayKListControl.ShowRemainingDays = false;
                else
                    birthdayKListControl.ShowRemainingDays = cfg.Settings["ShowRemainingDaysOnOff"].boolValue;

                ManilaBirthdayHeader.Text = "Manila Birthday";
                // Version text is added to the title only when the setting is on.
                if (cfg.Settings["ShowVersionOnTitelOnOff"].boolValue)
                    ManilaBirthdayHeader.Text += " " + Version;
            }

            // Group header text. With both kinds on it reads "Birthdays & Anniversaries" (25
            // characters); translations longer than 30 characters are cut to their first 30.
            string c = "";
            if (showBirthdays)
                c += LanguageRead("Birthdays", "Birthdays");
           
            if (showAnniversaries)
            {
                if (c != "")
                    c += " & ";
                c += LanguageRead("Anniversaries", "Anniversaries");
            }

            if (c.Length > 30) 
                c = c.Substring(0, 30);
            
            // Group header first, then the entries, then _spEnd at the end.
            birthdayKListControl.AddGroupHeader();
            birthdayKListControl.GroupHeaderText(c);


            // Re-adds only entries whose first and last name, joined by one space and compared in
            // lower case, contain the search text. Example: "a b" matches a first name ending in
            // "a" followed by a last name starting with "b"; empty text matches every entry.
            if (_search)
            {
               
                foreach (BirthdayPanelItem bpi in birthdayKListControl.Items)
                {
                    if ((bpi.BirthdayContact.FirstName + " " + bpi.BirthdayContact.LastName).ToLower().Contains(birthdaySearch.Text.ToLower()))
                    {
                        birthdayKListControl.AddItem(bpi);
                    }
                }
            }
            else
            {
                // liste sortieren nach diesem Jahr
                DateTime d = DateTime.Now;
                // Today's date with no time part, so a date falling on today still counts as
                // upcoming.
                DateTime tDate = new DateTime(d.Year, DateTime.Now.Month, DateTime.Now.Day);
                // i becomes the first index to show. It stays 0 when no contact has a date today
                // or later.
                int i = 0;
                // From-the-beginning mode lists contacts in their sorted order without rotation.
                if (birthdayKListControl.FromBeginning)
                    foreach (birthdayContact bc in contacts)
                    {
                        birthdayKListControl.AddBirthdayPanelItem(bc);
                    }
                else
                {
                    // Finds the first contact whose BirthdayThisYear is today or later and stops
                    // there.
                    for (int i1 = 0; i1 < contacts.Count; i1++)
                    {

                        if ((contacts[i1] as birthdayContact).BirthdayThisYear.CompareTo(tDate) >= 0)
                        {
                            i = i1;
                            break;
                        }

                    }
                    // Moves the start back so that up to three earlier entries appear at the top.
                    if (cfg.Settings["ShowPastEntriesOnOff"].boolValue)
                    {
                        // 3 Vergangene Einträge hinzufügen
                        if (birthdayKListControl.categoryFilterAktiv)
                        {
                            // With the category filter on, only earlier contacts in a selected
                            // category count toward the three. The loop walks back from i-1 and
                            // stops after the third match or before index 0; the final j-- leaves
                            // j one below the third match, so j+1 is that match. Example: i = 6,
                            // matches at 5, 3 and 2, none at 4: the loop ends with j = 1, giving i
                            // = 2. With fewer than three matches j ends at -1 and i becomes 0.
                            int j = i - 1;
                            int z;
                            bool found;
                            for (z = 0; (j >= 0) && z < 3; j--)
                            {
                                found = false;
                                birthdayContact bc =  contacts[j] as birthdayContact;
                                // Categories are trimmed before lookup, as in every category
                                // comparison in this form.
                                foreach (string s in bc.Categories)
                                {
                                    if (birthdayKListControl.htSelectedCategories.Contains(s.Trim()))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                    z++;
                            }
                            i = j + 1;
                        }
                        else
                            i -= 3;
                    }
                    // Clamp for the plain "i -= 3" path. Example: with i = 1, the start becomes -2
                    // and then 0, so fewer than three past entries are shown.
                    if (i < 0)
                        i = 0;

                    // Rotation: emits i to the end, then 0 to i-1, so each contact appears once.
                    // Example: 6 contacts and i = 4 give the order 4, 5, 0, 1, 2, 3.
                    for (int ix = i; ix < contacts.Count; ix++)
                    {
                        birthdayKListControl.AddBirthdayPanelItem(contacts[ix] as birthdayContact);
                    }
                    for (int ix = 0; ix < i; ix++)
                    {
                        birthdayKListControl.AddBirthdayPanelItem(contacts[ix] as birthdayContact);
                    }
                }
            }
            //Damit der Separatorpanel am Ende ist.
            birthdayKListControl.AddItem(_spEnd);
            // Updates the header count for the birthday list (false = not check-box mode).
            birthdayKListControl.UpdateHeaderCount(false);
            Cursor.Current=Cursors.Default;
		}
        /// <summary>
        /// keepSelection true keeps the current check items and their check marks and only changes
        /// which are shown. False builds fresh check items from contacts.
        /// </summary>
        private void buildCheckBoxList(bool keepSelection)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (keepSelection)
            {
                // The branches below read Items again after this Clear(false) and add matches
                // back, so they rely on Items still listing every check item.
                birthdayKListControl.Clear(false);
            }
            else
            {
                birthdayKListControl.Clear(true);
                // Check-box mode lists the whole sorted year without remaining-day counts.
                birthdayKListControl.FromBeginning = true;
                birthdayKListControl.ShowRemainingDays = false;
            }

            string c = "";

            birthdayKListControl.AddGroupHeader();
            // The check-box list gets an empty group header text.
            birthdayKListControl.GroupHeaderText(c);

            if (keepSelection)
            {
                // Both filters active: an item is shown when one of its trimmed categories is in
                // htSearchCategories and its full name contains the search text.
                if (_categorySearchActive && _search)
                {

                    foreach (BirthdayPanelCheckBoxItem bc in birthdayKListControl.Items)
                    {
                        // Every item starts hidden and is marked shown only when it is added back.
                        bc.IsShown = false;
                        foreach (string s in bc.BirthdayContact.Categories)
                        {
                            if (birthdayKListControl.htSearchCategories.Contains(s.Trim()))
                            {

                                // A name mismatch ends the category loop at once, so the item
                                // stays hidden even if more categories match.
                                if (!((bc.BirthdayContact.FirstName + " " + bc.BirthdayContact.LastName).ToLower().Contains(birthdaySearch.Text.ToLower())))
                                    break;

                                birthdayKListControl.AddItem((KListControl.IKListItem)bc);
                                bc.IsShown = true;
                                break;
                            }
                        }
                    }

                }
                else if (_categorySearchActive)
                {


                    // Category filter only: the first matching category adds the item once, and
                    // the break prevents duplicates.
                    foreach (BirthdayPanelCheckBoxItem bc in birthdayKListControl.Items)
                    {
                        bc.IsShown = false;
                        foreach (string s in bc.BirthdayContact.Categories)
                        {
                            if (birthdayKListControl.htSearchCategories.Contains(s.Trim()))
                            {

                                birthdayKListControl.AddItem((KListControl.IKListItem)bc);
                                bc.IsShown = true;
                                break;
                            }
                        }
                    }

                }
                else if (_search)
                {

                    // Text filter only, with the same name match as buildList.
                    foreach (BirthdayPanelCheckBoxItem bc in birthdayKListControl.Items)
                    {
                        bc.IsShown = false;
                        if ((bc.BirthdayContact.FirstName + " " + bc.BirthdayContact.LastName).ToLower().Contains(birthdaySearch.Text.ToLower()))
                        {
                            birthdayKListControl.AddItem((KListControl.IKListItem)bc);
                            bc.IsShown = true;
                        }
                    }
                }
                else
                {
                    // No filter: every kept item is shown again.
                    foreach (BirthdayPanelCheckBoxItem bc in birthdayKListControl.Items)
                    {
                        birthdayKListControl.AddItem((KListControl.IKListItem)bc);
                        bc.IsShown = true;
                    }
                }
            }
            else
            {
                // Fresh build: one new check item per contact, none checked yet.
                foreach (birthdayContact bc in contacts)
                {
                    birthdayKListControl.AddBirthdayPanelCheckBoxItem(bc);
                }
            }
            // Title of the calendar-entries screen.
            ManilaBirthdayHeader.Text = LanguageRead("CalendarEntries", "Calendar Entries");

            //Damit der Separatorpanel am Ende ist.
            birthdayKListControl.AddItem(_spEnd);
            // True asks for the check-box style header count.
            birthdayKListControl.UpdateHeaderCount(true);
            Cursor.Current = Cursors.Default;
        }
        #endregion Build List

        #region Test
        /// <summary>
        /// Builds a text message to the contact's mobile number with a fixed greeting body.
        /// </summary>
        private void sendSMS(Contact c)
        {
            SmsMessage m = new SmsMessage();

            m.To.Add(new Recipient(c.MobileTelephoneNumber));
            m.Body = "Happy Birthday";

            m.Send();

            OutlookSession sess = new OutlookSession();
            SmsAccount a = sess.SmsAccount;
            a.Send(m);
        }

        #endregion Test

        #endregion #region Hilfsfunktionen

		#region Search

        private void ShowSearch()
        {
            // Set first, so the rebuilds triggered by typing take the filtering path.
            _search = true;

            // Header and list are removed and added again after the search box. The resulting
            // order (list, search box, header) places the Top-docked header above the Top-docked
            // search box and leaves the rest to the Fill list.
            this.Controls.Remove(ManilaBirthdayHeader);
            this.Controls.Remove(birthdayKListControl);

            this.Controls.Add(birthdayKListControl);
            this.Controls.Add(birthdaySearch);
            this.Controls.Add(ManilaBirthdayHeader);

            // Added last and brought to front so it is drawn over the right end of the search box.
            this.Controls.Add(birthdaySearchCloseBtn);
            birthdaySearchCloseBtn.BringToFront();

            birthdaySearch.Text = "";
            birthdaySearch.Focus();
            // Opens the soft input panel for typing.
            sip.Enabled = true;

        }

        private void HideSearch()
        {
            // Removing both controls lets the list fill the space again under the header.
            this.Controls.Remove(birthdaySearchCloseBtn);
            this.Controls.Remove(birthdaySearch);
            sip.Enabled = false;
            mi_BirthdaySearch.Checked = false;
            mi_CalendarEntriesSearch.Checked = false;
            // The text is cleared and the list is rebuilt while _search is still true. The rebuild
            // therefore takes the filtering path with an empty text, which matches and shows every
            // existing item. The flag is reset only afterwards.
            birthdaySearch.Text = "";
            
            if (_calendarEntriesActive)
                buildCheckBoxList(true);
            else
                buildList();
            _search = false;

        }

        /// <summary>
		/// Suchfeldevent
		/// </summary>
        /// <param name="sender"></param>
		/// <param name="e"></param>
        private void birthdaySearch_Click(object sender, System.EventArgs e)
        {
            // Tapping the box reopens the input panel and puts focus back in it.
            sip.Enabled = true;
            birthdaySearch.Focus();
        }

        private void birthdaySearchCloseBtn_Click(object sender, System.EventArgs e)
        {
            // Two-step close: empty text closes search; otherwise only the text is cleared.
            if (birthdaySearch.Text == "")
            {
                HideSearch();
            }
            else
            {
                birthdaySearch.Text = "";
            }
        }


        /// <summary>
        /// Suchbegriff geändert
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void birthdaySearch_TextChanged(object Sender, System.EventArgs e)
        {
            // Rebuilds the list for whichever screen is showing, using the new text.
            if (_calendarEntriesActive)
                buildCheckBoxList(true);
            else
                buildList();
        }


        /// <summary>
		/// Suchfunktion wechseln (ein/aus)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_Search_Click(object sender, System.EventArgs e)
		{
            // The check mark of the active screen's search menu item is the search on/off state;
            // this toggles it and shows or hides the box to match.
            if (_calendarEntriesActive)
            {
                mi_CalendarEntriesSearch.Checked = !mi_CalendarEntriesSearch.Checked;
                if (mi_CalendarEntriesSearch.Checked)
                {
                    ShowSearch();
                }
                else
                {
                    HideSearch();
                }
            }
            else
            {

                mi_BirthdaySearch.Checked = !mi_BirthdaySearch.Checked;
                if (mi_BirthdaySearch.Checked)
                {
                    ShowSearch();
                }
                else
                {
                    HideSearch();
                }
            }

		}

        private void birthdaySearch_Resize(object sender, System.EventArgs e)
        {
            // Same placement rule as in the constructor: 2 px under the header and 2 px from its
            // right edge.
            birthdaySearchCloseBtn.Top = ManilaBirthdayHeader.Bottom + 2;
            birthdaySearchCloseBtn.Left = ManilaBirthdayHeader.Width - birthdaySearchCloseBtn.Width - 2;
        }
		#endregion Search

		#region Menu

		/// <summary>
		/// Beenden Menüpunkt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_Quit_Click(object sender, System.EventArgs e)
		{
            // Einstellungen
            cfg.Settings["fromBeginning"].boolValue = fromBeginning;
			// Only these four values are written here; the other settings were saved when their
			// dialogs were confirmed.
			cfg.Settings["showBirthdays"].boolValue = showBirthdays;
			cfg.Settings["showAnniversaries"].boolValue = showAnniversaries;
            cfg.Settings["Language"].Value = language;
            cfg.Save(configFile);
			// Closing the main form ends the application.
			Close();
		}
        
        /// <summary>
		/// Zeitraum wechseln (vom Anfang / von heute)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_from_Click(object sender, System.EventArgs e)
		{
            // Search is closed first so that the rebuild below is a full one, not a filter over
            // the old items.
            if (_search)
                HideSearch();

            // Both period menu items share this handler: clear both, then check the sender.
            mi_fromToday.Checked = false;
			mi_fromBeginning.Checked = false;
			MenuItem mi = sender as MenuItem;
			mi.Checked = true;
			if (mi_fromBeginning.Checked)
			{
				startDate = new DateTime(DateTime.Now.Year,1,1);
				fromBeginning = true;
			}
			else
			{
				startDate = DateTime.Now;
				fromBeginning = false;
			}
			
			// Only the order changes, so contacts are not read again.
			buildList();
		}

		/// <summary>
		/// Info Menüpunkt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_about_Click(object sender, System.EventArgs e)
		{
			// About box with the version read in the constructor.
			ManilaMessageBoxHelper.MessageBoxShow("Manila Birthday " + Version, "\r\nprogrammed by\r\n (c)2010 Max Beispiel" + "\r\n\r\n" + "(ManilaDotNetSDK by MichyPrima)", "OK");
		}
		
		/// <summary>
		/// Geburtstage anzeigen Ein / Ausschalter setzen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_ShowBirthdays_Click(object sender, System.EventArgs e)
		{
            // Search is closed before contacts are read again, because a search-mode rebuild only
            // filters existing items.
            if (_search)
                HideSearch();

            // The menu check is the source of the flag that fillContacts reads.
            mi_ShowBirthdays.Checked = !mi_ShowBirthdays.Checked;
			showBirthdays = mi_ShowBirthdays.Checked;
			
			// Contacts must be read again, because fillContacts only queries the enabled kinds.
			fillContacts();
			buildList();
		}
		
		/// <summary>
		/// Jahrestage anzeigen Ein / Ausschalter setzen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_ShowAnniversaries_Click(object sender, System.EventArgs e)
		{
            if (_search)
                HideSearch();

            mi_ShowAnniversaries.Checked = !mi_ShowAnniversaries.Checked;
			showAnniversaries = mi_ShowAnniversaries.Checked;

			fillContacts();
			buildList();
            
		}

		/// <summary>
		/// Refresh
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mi_Refresh_Click(object sender, System.EventArgs e)
		{
            // Closes search, then reads contacts again and rebuilds, picking up changes made in
            // Outlook.
            if (_search)
                HideSearch();

            fillContacts();
			buildList();
		}

		private void ManilaBirthdayHeader_Click(object sender, System.EventArgs e)
		{
			// Header click toggles between maximized and normal window state.
			if (WindowState == FormWindowState.Maximized)
				WindowState = FormWindowState.Normal;
			else
				WindowState = FormWindowState.Maximized;
		}
        #endregion Menu

		#region Category Filter

        /// <summary>
        /// Opens the category filter screen: a switch row, then one check item for each distinct
        /// category found in contacts. Nothing is committed until OK.
        /// </summary>
        private void mi_CategoryFilter_Click(object sender, System.EventArgs e)
        {
            if (_search)
                HideSearch();

            // Collects each distinct trimmed category name once.
            Hashtable ht = new Hashtable();

            // Menü-Optik kommt von extern.
            this.Menu = mm_Categories;
            
            // The list is reset, because the birthday items are rebuilt by buildList when the
            // screen closes.
            this.birthdayKListControl.Clear(true);
            this.ManilaBirthdayHeader.Text = LanguageRead("CategoryFilter", "category filter");
            
			#region Filter An / Aus
            // First row: the filter on/off switch.
            ManilaPanelCheckBoxItem aCheckBoxItem = new ManilaPanelCheckBoxItem();
            
			birthdayKListControl.AddItem(aCheckBoxItem);
            
            aCheckBoxItem.MainText = LanguageRead("CategoryFilterAktive","category filter active");
            aCheckBoxItem.SecondaryText = "";
            // Starts from the saved switch state, not from _categoryFilterActive.
            aCheckBoxItem.Checked = cfg.Settings["CategoryFilterActive"].boolValue;
            
            
            // OnClick toggles the check mark; StatusChanged then copies it into
            // _categoryFilterActive.
            aCheckBoxItem.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(categoryFilterActive_OnClick);
			aCheckBoxItem.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(categoryFilterActive_StatusChanged);
			
			#endregion Filter An / Aus
			
			#region Kategorienliste
            
            birthdayKListControl.AddGroupHeader();
            birthdayKListControl.GroupHeaderText(LanguageRead("Categories", "categories"));

            string KatRead = "";

			foreach (birthdayContact bc in contacts)
			{
				foreach  (string s in bc.Categories)
				{
	           		KatRead = s.Trim();
	           		if (!ht.Contains(KatRead)) 
	           		{
	           			ht.Add(KatRead, KatRead);
					
	    	       		// The item keeps the raw trimmed name, possibly empty, for matching; only
	    	       		// the displayed text becomes the translated "no category".
	    	       		CategoryPanelCheckBoxItem ccb = new CategoryPanelCheckBoxItem(KatRead);
	   
	            	   	birthdayKListControl.AddItem(ccb);
					
	           			if (KatRead == "")
	           				KatRead = LanguageRead("NoCategory", "no category");

                        // Categories selected before are checked again.
                        if (birthdayKListControl.htSelectedCategories.Contains(ccb.Category))
                            ccb.Checked = true;

	           			ccb.MainText = KatRead;
	            		ccb.SecondaryText = "";
	            		
	            		ccb.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(categoryItem_OnClick);
    	        		ccb.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(categoryItem_StatusChanged);
	           		}
	        	}
       		}
            // Header shows how many categories are checked.
            birthdayKListControl.GroupHeaderCount(birthdayKListControl.CountSelectedCategories());
	        #endregion Kategorienliste
        }


        #region Events Filter
        /// <summary>
        /// A tap flips the switch; the resulting StatusChanged records the value.
        /// </summary>
        private void categoryFilterActive_OnClick(object sender)
        {
            ((ManilaPanelCheckBoxItem)sender).Checked = !(((ManilaPanelCheckBoxItem)sender).Checked);
        }
        /// <summary>
        /// Records the switch value; it is committed only by mi_CategoriesOK_Click.
        /// </summary>
        private void categoryFilterActive_StatusChanged(object Sender, bool Checked)
        {
            _categoryFilterActive = Checked;
        }

        /// <summary>
        /// A tap flips the category check mark.
        /// </summary>
        private void categoryItem_OnClick(object sender)
        {
            ((CategoryPanelCheckBoxItem)sender).Checked = !(((CategoryPanelCheckBoxItem)sender).Checked);
        }
        /// <summary>
        /// Recounts checked categories for the group header after each change.
        /// </summary>
        private void categoryItem_StatusChanged(object Sender, bool Checked)
        {
            // Es wird gezählt anstatt die ArrayList zu übergeben um nur ein Zählkriterium und nicht zwei zu haben. Und die ArrayList  in der BirthdayKListControl wird im Moment nicht gebraucht.
            birthdayKListControl.GroupHeaderCount(birthdayKListControl.CountSelectedCategories());
        }
        #endregion Events Filter
        /// <summary>
        /// Drops an unsaved switch change by reloading it from config. htSelectedCategories was not
        /// touched, so the old selection is still in effect when the list is rebuilt.
        /// </summary>
        private void mi_CategoriesCancel_Click(object sender, System.EventArgs e)
        {
            _categoryFilterActive = cfg.Settings["CategoryFilterActive"].boolValue;
            buildList();
            this.Menu = mm_ManilaBirthday;
        }
        /// <summary>
        /// Commits the switch and the checked categories to the list control and the config, saves,
        /// and returns to the birthday list.
        /// </summary>
        private void mi_CategoriesOK_Click(object sender, System.EventArgs e)
        {
            #region Übernahme Kategorie Filter
            this.mi_CategoryFilter.Checked = _categoryFilterActive;
			birthdayKListControl.categoryFilterAktiv = _categoryFilterActive;

            // Keys are numbered with two digits over checked items only. Example: three checked
            // categories are written as cat00, cat01 and cat02; earlier children were removed
            // first, so no old keys remain.
            int i = 0;
            cfg.Settings["Categories"].RemoveChildren();
            birthdayKListControl.htSelectedCategories.Clear();
            foreach (CategoryPanelCheckBoxItem ccb in birthdayKListControl.CategoryItems)
            {
                if (ccb.Checked)
                {
                    cfg.Settings["Categories"]["cat" + i.ToString("D2")].Value = ccb.Category;
                    birthdayKListControl.htSelectedCategories.Add(ccb.Category,ccb.Category);
                    i++;
                }

            }
            // Saved together with the category list so both load together at start-up.
            cfg.Settings["CategoryFilterActive"].boolValue = _categoryFilterActive;
            cfg.Save(configFile);

            #endregion Übernahme Kategorie Filter

            // Rebuild applies the new filter to the birthday list.
            buildList();
            this.Menu = mm_ManilaBirthday;
        }
        #endregion Category Filter

        #region Calendar Entries
        /// <summary>
        /// Opens the calendar-entries screen: check items for all contacts, preselected where a
        /// tagged appointment already exists.
        /// </summary>
        private void mi_CalendarEntries_Click(object sender, System.EventArgs e)
        {
            if (_search)
                HideSearch();

            // From here on, search events rebuild the check-box list.
            _calendarEntriesActive = true;

            // Category search is reset each time the screen opens, and the menu check follows.
            _categorySearchActive = false;
            this.mi_CalendarEntriesCategorySearch.Checked = false;

            this.Menu = mm_CalendarEntries;

            // Fresh check items built from contacts.
            buildCheckBoxList(false);

            // Preselects the contacts whose appointments already exist.
            mi_SelectAllExisting_Click(null, null);

        }

        /// <summary>
        /// Returns to the birthday list after closing search.
        /// </summary>
        private void mi_CalendarEntriesBack_Click(object sender, System.EventArgs e)
        {
            if (_search)
                HideSearch();

            _calendarEntriesActive = false;

            // The category search OK wrote _categorySearchActive into categoryFilterAktiv. The
            // birthday list's own filter flag is put back here before buildList uses it.
            birthdayKListControl.categoryFilterAktiv = _categoryFilterActive;
            buildList();

            this.Menu = mm_ManilaBirthday;
            
		}
        
        /// <summary>
        /// Clears every check mark. The cast requires that Items holds only check items, which is
        /// the case on the calendar-entries screen.
        /// </summary>
        private void mi_UnselectALL_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
            {
                bcbi.Checked = false;
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Checks every item, shown or hidden by a filter.
        /// </summary>
        private void mi_SelectAll_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
            {
                bcbi.Checked = true;
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Starts from no selection, then checks items that have a contact picture (Image is not
        /// null).
        /// </summary>
        private void mi_SelectAllPicture_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            mi_UnselectALL_Click(null,null);
            foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
            {
                if (bcbi.Image != null) 
                {
                    bcbi.Checked = true;
                }
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Starts from no selection, then checks entries created from the anniversary query.
        /// </summary>
        private void mi_SelectAllAnniversaries_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            mi_UnselectALL_Click(null, null);
            foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
            {
                if (bcbi.BirthdayContact.Anniversary)
                {
                    bcbi.Checked = true;
                }
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Checks exactly the contacts that already have an appointment from this form.
        /// </summary>
        private void mi_SelectAllExisting_Click(object sender, System.EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;

            // Only appointments with the category "ManilaBirthday" are considered. An item counts
            // as existing when its strID appears in the body of one of them.
            AppointmentCollection ac = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");
            mi_UnselectALL_Click(null, null);
            foreach (Appointment a in ac)
            {
                foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
                {
                    if (a.Body.Contains(bcbi.BirthdayContact.strID()))
                    {
                        bcbi.Checked = true;
                    }
                }
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Unchecks items with an existing appointment and leaves other check marks as they are.
        /// </summary>
        private void mi_UnselectAllExisting_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            AppointmentCollection ac = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");

            foreach (Appointment a in ac)
            {
                foreach (BirthdayPanelCheckBoxItem bcbi in birthdayKListControl.Items)
                {
                    if (a.Body.Contains(bcbi.BirthdayContact.strID()))
                    {
                        bcbi.Checked = false;
                    }
                }
            }
            birthdayKListControl.UpdateHeaderCount(true);

            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// True when the body of any appointment in the collection contains the item's strID; this
        /// is a linear scan.
        /// </summary>
        private bool CalendarEntryExists(AppointmentCollection appointments, BirthdayPanelCheckBoxItem item)
        {
            foreach (Appointment a in appointments)
            {
                if (a.Body.Contains(item.BirthdayContact.strID()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates one all-day appointment for each checked item that has no tagged appointment
        /// yet. nonRecurring true creates a single entry on this year's date with optional age;
        /// false creates a yearly series starting at the original date. Afterwards the selection is
        /// reset to existing entries and the count is reported.
        /// </summary>
        private void MakeCalendarEntries(bool nonRecurring)
        {
            Cursor.Current = Cursors.WaitCursor;

            birthdayContact bc;
            int count = 0;

            // New appointments are added to the full collection; the tagged subset is queried once
            // before the loop for the existence check.
            AppointmentCollection appointments = outlookSession.Appointments.Items;
            AppointmentCollection appointmentsMB = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");

            DateTime PatternStartDate;
            DateTime ReminderDate;

            string BirthdaySubject = "";

            foreach (BirthdayPanelCheckBoxItem item in birthdayKListControl.Items)
            {
                // Checked items that already have an appointment are skipped, so running this
                // twice creates no duplicates.
                if (item.Checked && !CalendarEntryExists(appointmentsMB, item))
                {

                    bc = item.BirthdayContact;

                    // A one-off entry uses this year's date; a yearly series starts at the stored
                    // date itself.
                    if (nonRecurring)
                        PatternStartDate = bc.BirthdayThisYear;
                    else
                        PatternStartDate = bc.Birthday;

                    Appointment CalendarEntry = appointments.AddNew();
                    CalendarEntry.Start = PatternStartDate;
                    // One whole day long, marked all-day.
                    CalendarEntry.End = PatternStartDate.AddDays(1);
                    CalendarEntry.AllDayEvent = true;
                    // This category is what every later query here filters on.
                    CalendarEntry.Categories = "ManilaBirthday";
					// The subject starts from the stored pattern and its placeholders are replaced
					// below.
					BirthdaySubject = cfg.Settings["SubjectPattern"].Value;
					// %b becomes the translated word for birthday or anniversary, depending on the
					// entry's kind.
					if (bc.Anniversary)
					    BirthdaySubject = BirthdaySubject.Replace("%b", LanguageRead("Anniversary", "anniversary"));
					else
						BirthdaySubject = BirthdaySubject.Replace("%b", LanguageRead("Birthday", "Birthday"));
					// Name placeholders. %fsa comes from the Outlook contact's FileAs field,
					// looked up by ItemId, and %y is the year of the stored date.
					BirthdaySubject = BirthdaySubject.Replace("%fn", bc.FirstName);
					BirthdaySubject = BirthdaySubject.Replace("%ln", bc.LastName);
                    BirthdaySubject = BirthdaySubject.Replace("%fsa", new Contact(bc.ItemId).FileAs);
                    BirthdaySubject = BirthdaySubject.Replace("%y", bc.Birthday.Year.ToString());

                    // Age only for one-off entries with the age switch on. A custom pattern (cb7)
                    // puts it where %a stands; any other pattern gets it appended. Example:
                    // "Birthday: First Last" with age 30 becomes "Birthday: First Last (30
                    // Years)".
                    if (nonRecurring && cfg.Settings["ShowAge2OnOff"].boolValue)
                    {
                        if (cfg.Settings["SubjectCheckBox"].Value == "cb7")
                        {
                            BirthdaySubject = BirthdaySubject.Replace("%a", bc.Age.ToString());
                        }
                        else
                        {
                            BirthdaySubject = BirthdaySubject + " (" + bc.Age + " " + LanguageRead("Years", "Years") + ")";
                        }
                    }


                    CalendarEntry.Subject = BirthdaySubject;

                    // Body marker that links the appointment to the contact. CalendarEntryExists,
                    // the select/unselect-existing handlers and the selected-entries deletion all
                    // find entries by this strID in the body.
                    CalendarEntry.Body = "created by ManilaBirthday #" + bc.strID();

                    // ReminderTime is stored as "HH:MM"; the parts before and after the colon are
                    // the hour and minute.
                    int Hour = System.Convert.ToInt16(cfg.Settings["ReminderTime"].Value.Split(':')[0]);
                    int Minute = System.Convert.ToInt16(cfg.Settings["ReminderTime"].Value.Split(':')[1]);
                    // The entry's date at the reminder time of day, used only for the past check
                    // below.
                    ReminderDate = new DateTime(PatternStartDate.Year, PatternStartDate.Month, PatternStartDate.Day, Hour, Minute, 0);

                    // Minutes are counted from the all-day start at midnight. On the day itself,
                    // 09:30 gives -570, i.e. 570 minutes after the start. Two days before at 09:30
                    // gives 2 × 1440 - 570 = 2310 minutes before the start, which is 09:30 two
                    // days earlier.
                    if (cfg.Settings["ReminderThisDay"].boolValue)
                        CalendarEntry.ReminderMinutesBeforeStart = -1 * (Hour * 60 + Minute);
                    else
                        CalendarEntry.ReminderMinutesBeforeStart = System.Convert.ToInt16(cfg.Settings["ReminderDaysBefore"].Value) * 24 * 60 - (Hour * 60 + Minute);


                    // Recurring entries take the configured reminder flags. A one-off entry whose
                    // date at the reminder time is not later than the start of today gets dialog
                    // and reminder turned off.
                    if ((ReminderDate.CompareTo(DateTime.Today) == 1) || (!nonRecurring))
                    {
                        CalendarEntry.ReminderDialog = (cfg.Settings["ReminderOnOff"].boolValue);
                        CalendarEntry.ReminderSet = (cfg.Settings["ReminderOnOff"].boolValue);
                        CalendarEntry.ReminderLed = (cfg.Settings["ReminderLEDOnOff"].boolValue);
                        CalendarEntry.ReminderRepeat = (cfg.Settings["ReminderRepeatOnOff"].boolValue);
                        CalendarEntry.ReminderVibrate = (cfg.Settings["ReminderVibrateOnOff"].boolValue);
                    }
                    else
                    {
                        CalendarEntry.ReminderDialog = false;
                        CalendarEntry.ReminderSet = false;
                    }

                    // Busy/free status and privacy follow their settings switches.
                    CalendarEntry.BusyStatus = (cfg.Settings["BusyOnOff"].boolValue) ?
                        BusyStatus.Busy : BusyStatus.Free;

                    CalendarEntry.Sensitivity = (cfg.Settings["PrivatOnOff"].boolValue) ?
                        Sensitivity.Private : Sensitivity.Normal;

                    // The series has no end date. Yearly entries repeat on the stored day and
                    // month; one-off entries get NoRecurrence.
                    AppointmentRecurrence RecurrencePattern = CalendarEntry.RecurrencePattern;
                    RecurrencePattern.PatternStartDate = PatternStartDate;
                    RecurrencePattern.NoEndDate = true;

                    if (nonRecurring)
                        RecurrencePattern.RecurrenceType = RecurrenceType.NoRecurrence;
                    else 
                    {
                        RecurrencePattern.RecurrenceType = RecurrenceType.Yearly;
                        RecurrencePattern.DayOfMonth = bc.Birthday.Day;
                        RecurrencePattern.MonthOfYear = (Microsoft.WindowsMobile.PocketOutlook.Month)bc.Birthday.Month;
                    }
                    // Update stores the new appointment, and only then is it counted.
                    CalendarEntry.Update();
                    count++;
                }
            }

            // Reselects entries that exist now, so the new ones show checked.
            mi_SelectAllExisting_Click(null, null);

            Cursor.Current = Cursors.Default;
            ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("GeneratedEntries", "generated entries") + ": " + count.ToString(), LanguageRead("OK", "OK"));

        }
        /// <summary>
        /// Menu entry for yearly entries.
        /// </summary>
        private void mi_MakeRecurringEntries_Click(object sender, System.EventArgs e)
        {
            MakeCalendarEntries(false);
        }

        /// <summary>
        /// Menu entry for one-off entries with age.
        /// </summary>
        private void mi_MakeEntriesWithAge_Click(object sender, System.EventArgs e)
        {
            MakeCalendarEntries(true);
        }

        /// <summary>
        /// Deletes tagged appointments whose body contains the strID of a checked item, after a
        /// Yes/No confirmation.
        /// </summary>
        private void mi_DeleteSelectedEntries_Click(object sender, System.EventArgs e)
        {
            ArrayList deleteEntries = new ArrayList();
            
            ManilaMessageBoxHelper.Result MessageBoxRes = ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("DeleteEntries", "delete entries"), "\r\n" + LanguageRead("DeleteSelectedEntries", "delete selected entries?"), LanguageRead("Yes", "yes"),LanguageRead("No", "no"));
            // The Yes button yields Result.OK; any other result does nothing.
            if (MessageBoxRes == ManilaMessageBoxHelper.Result.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
 
                AppointmentCollection appointments = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");

                // Matches are collected first and deleted afterwards, so the appointment
                // collection is not changed while it is being enumerated.
                foreach (BirthdayPanelCheckBoxItem item in birthdayKListControl.Items)
                {
                    if (item.Checked)
                    {
                        foreach (Appointment a in appointments)
                        {
                            if (a.Body.Contains(item.BirthdayContact.strID()))
                            {
                                deleteEntries.Add(a);
                            }
                        }
                    }
                }
                foreach (Appointment a in deleteEntries)
                {
                    a.Delete();
                }
                // Selection is refreshed so that only items with remaining appointments stay
                // checked.
                mi_SelectAllExisting_Click(null, null);

                Cursor.Current = Cursors.Default;
                // Reports how many appointments were collected for deletion.
                ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("DeletedEntries", "deleted entries") + ": " + deleteEntries.Count.ToString(), LanguageRead("OK", "OK"));
            }
            
        }

        /// <summary>
        /// Removes every appointment tagged "ManilaBirthday" after confirmation, whether or not its
        /// contact is in the list.
        /// </summary>
        private void mi_DeleteAllExistingEntries_Click(object sender, System.EventArgs e)
        {
            int count = 0;
            
            ManilaMessageBoxHelper.Result MessageBoxRes = ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("DeleteEntries", "delete entries"), "\r\n" + LanguageRead("DeleteEntries", "delete entries?"), LanguageRead("Yes", "yes"),LanguageRead("No", "no"));
            if (MessageBoxRes == ManilaMessageBoxHelper.Result.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                AppointmentCollection appointments = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");
                // Count is taken before Clear; afterwards the collection is empty.
                count = appointments.Count;

                appointments.Clear();
                // No tagged entries remain, so all check marks are cleared.
                mi_UnselectALL_Click(null, null);
                
                Cursor.Current = Cursors.Default;

            }

            // The message also appears after No, then reporting 0.
            ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("DeletedEntries", "deleted entries") + ": " + count.ToString(), LanguageRead("OK", "OK"));

        }
        
        /// <summary>
        /// Removes only tagged appointments that belong to a series.
        /// </summary>
        private void mi_DeleteAllRecurringEntries_Click(object sender, System.EventArgs e)
        {
            int count = 0;

            ManilaMessageBoxHelper.Result MessageBoxRes = ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("DeleteEntries", "delete entries"), "\r\n" + LanguageRead("DeleteEntries", "delete entries?"), LanguageRead("Yes", "yes"),LanguageRead("No", "no"));
            if (MessageBoxRes == ManilaMessageBoxHelper.Result.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
 
                AppointmentCollection appointments = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");
                // Count before deletion; the difference after deletion is the number removed.
                count = appointments.Count;
                ArrayList deleteEntries = new ArrayList();

                foreach (Appointment a in appointments)
                {
                    // Recurring ones are collected first and then deleted outside the enumeration.
                    if (a.IsRecurring)
                        deleteEntries.Add(a);
                }

                foreach (Appointment a in deleteEntries)
                {
                    a.Delete();
                }
                // Example: 10 tagged entries with 4 recurring leave a Count of 6, so 10 - 6 = 4 is
                // reported.
                count = count - appointments.Count;
                mi_SelectAllExisting_Click(null, null);
                
                Cursor.Current = Cursors.Default;

            }

            ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("DeletedEntries", "deleted entries") + ": " + count.ToString(), LanguageRead("OK", "OK"));

        }
        
        /// <summary>
        /// Same steps as the recurring variant, but for tagged appointments without recurrence.
        /// </summary>
        private void mi_DeleteAllNonRecurringEntries_Click(object sender, System.EventArgs e)
        {
            int count = 0;

            ManilaMessageBoxHelper.Result MessageBoxRes = ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("DeleteEntries", "delete entries"), "\r\n" + LanguageRead("DeleteEntries", "delete entries?"), LanguageRead("Yes", "yes"),LanguageRead("No", "no"));
            if (MessageBoxRes == ManilaMessageBoxHelper.Result.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
 
                AppointmentCollection appointments = outlookSession.Appointments.Items.Restrict("[Categories] = \"ManilaBirthday\"");
                count = appointments.Count;
                ArrayList deleteEntries = new ArrayList();

                foreach (Appointment a in appointments)
                {
                    if (!a.IsRecurring)
                        deleteEntries.Add(a);
                }

                foreach (Appointment a in deleteEntries)
                {
                    a.Delete();
                }
                // Deleted count is the drop in the collection's Count, as above.
                count = count - appointments.Count;
                mi_SelectAllExisting_Click(null, null);
                
                Cursor.Current = Cursors.Default;

            }

            ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("DeletedEntries", "deleted entries") + ": " + count.ToString(), LanguageRead("OK", "OK"));

        }

        /// <summary>
        /// Writes the strID of each checked item to SavedCalendarEntries.xml in the install folder,
        /// replacing the previous saved set.
        /// </summary>
        private void mi_SaveSelection_Click(object sender, System.EventArgs e)
        {
			Xmlconfig Selected_Calendar_Entries = new Xmlconfig(installPath + "SavedCalendarEntries.xml", false);
            // Old saved items are removed first, so the file holds only the current selection.
            Selected_Calendar_Entries.Settings["SavedItems"].RemoveChildren();
            int count = 0;
			Cursor.Current = Cursors.WaitCursor;

            foreach (BirthdayPanelCheckBoxItem item in birthdayKListControl.Items)
            {
                if (item.Checked)
                {
                    // Keys are numbered over checked items only. Example: checked items at
                    // positions 2 and 5 are stored as Item0 and Item1.
                    Selected_Calendar_Entries.Settings["SavedItems"]["Item" + count.ToString()].Value = item.BirthdayContact.strID();
                    count++;
                }
            }
			Selected_Calendar_Entries.Save(installPath + "SavedCalendarEntries.xml");
			Cursor.Current = Cursors.Default;
			
			ManilaMessageBoxHelper.MessageBoxShow(LanguageRead("Info", "Info"), "\r\n" + LanguageRead("SelectionSaved", "selection saved"), LanguageRead("OK", "OK"));

        }

		/// <summary>
		/// Restores a saved selection. Everything is unchecked first, then items whose strID is in
		/// the file are checked.
		/// </summary>
		private void mi_LoadSelection_Click(object sender, System.EventArgs e)
        {
		    Hashtable ht = new Hashtable();
			Cursor.Current = Cursors.WaitCursor;
			
			mi_UnselectALL_Click(null, null);
			
			Xmlconfig Selected_Calendar_Entries = new Xmlconfig(installPath + "SavedCalendarEntries.xml", false);
			// Reads Item0 up to one less than the child count, the naming used by
			// mi_SaveSelection_Click.
			for (int i = 0; i < Selected_Calendar_Entries.Settings["SavedItems"].ChildCount(true); i++) 
			{
				string s = Selected_Calendar_Entries.Settings["SavedItems"]["Item" + i.ToString()].Value;
				// Hashtable gives a quick membership test for the loop below.
				ht.Add(s,s);
            }
			
			foreach (BirthdayPanelCheckBoxItem item in birthdayKListControl.Items)
            {
            	// Contacts no longer present are simply not found; saved IDs without an item are
            	// ignored.
            	if (ht.Contains(item.BirthdayContact.strID()))
            	{
            		item.Checked = true;
            	}
            }
            Cursor.Current = Cursors.Default;
        }
		#region Calendar EntriesCategories
		/// <summary>
		/// Category search for the calendar-entries list, built like the main category filter but
		/// with htSearchCategories and the in-memory _categorySearchActive.
		/// </summary>
		private void mi_CalendarEntriesCategoryFilter_Click(object sender, System.EventArgs e)
		{
            if (_search)
                HideSearch();

            Hashtable ht = new Hashtable();
			
			// Menü-Optik kommt von extern.
            this.Menu = mm_CalendarEntriesCategories;
            
            // Clear(false) is used here, as in keepSelection mode, so the check items are kept for
            // buildCheckBoxList(true) when this screen closes.
            this.birthdayKListControl.Clear(false);

            this.ManilaBirthdayHeader.Text = LanguageRead("CategoryFilter", "category filter");

			#region Filter An / Aus
            ManilaPanelCheckBoxItem aCheckBoxItem = new ManilaPanelCheckBoxItem();
            
			birthdayKListControl.AddItem((KListControl.IKListItem)aCheckBoxItem);
            
            aCheckBoxItem.MainText = LanguageRead("CategorySearchAktive","category search active");
            aCheckBoxItem.SecondaryText = "";
            // Starts from the current search state, which is not persisted.
            aCheckBoxItem.Checked = _categorySearchActive;
            
            
            aCheckBoxItem.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(CategorySearchActive_OnClick);
			aCheckBoxItem.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(CategorySearchActive_StatusChanged);
			
			#endregion Filter An / Aus
			
			#region Kategorienliste
            
            birthdayKListControl.AddGroupHeader();
            birthdayKListControl.GroupHeaderText(LanguageRead("Categories", "categories"));

            string KatRead = "";

			foreach (birthdayContact bc in contacts)
			{
				foreach  (string s in bc.Categories)
				{
	           		KatRead = s.Trim();
	           		if (!ht.Contains(KatRead)) 
	           		{
	           			ht.Add(KatRead, KatRead);
					
	    	       		CategoryPanelCheckBoxItem ccb = new CategoryPanelCheckBoxItem(KatRead);
	   
	            	   	birthdayKListControl.AddItem(ccb);
					
	           			if (KatRead == "")
	           				KatRead = LanguageRead("NoCategory", "no category");
						
						// Categories already in the search set are checked again.
						if (birthdayKListControl.htSearchCategories.Contains(ccb.Category))
							ccb.Checked = true;
						
	           			ccb.MainText = KatRead;
	            		ccb.SecondaryText = "";
	            		
	            		ccb.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(CalendarEntriesCategoryItem_OnClick);
    	        		ccb.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(CalendarEntriesCategoryItem_StatusChanged);
	           		}
	        	}
       		}

            // Header shows the number of checked categories.
            birthdayKListControl.GroupHeaderCount(birthdayKListControl.CountSelectedCategories());
	        #endregion Kategorienliste
		}
		#region Events Filter
		/// <summary>
		/// A tap flips the switch; StatusChanged then records it.
		/// </summary>
		private void CategorySearchActive_OnClick(object sender)
		{
			((ManilaPanelCheckBoxItem)sender).Checked = !(((ManilaPanelCheckBoxItem)sender).Checked);
		}
		/// <summary>
		/// Records the switch; committed by mi_CalendarEntriesCategoriesOK_Click.
		/// </summary>
		private void CategorySearchActive_StatusChanged(object Sender, bool Checked)
        {
            _categorySearchActive = Checked;
        }

        /// <summary>
        /// A tap flips the category check mark.
        /// </summary>
        private void CalendarEntriesCategoryItem_OnClick(object sender)
        {
            ((CategoryPanelCheckBoxItem)sender).Checked = !(((CategoryPanelCheckBoxItem)sender).Checked);
        }
        /// <summary>
        /// Recounts checked categories after each change.
        /// </summary>
        private void CalendarEntriesCategoryItem_StatusChanged(object Sender, bool Checked)
        {
            // Es wird gezählt anstatt die ArrayList zu übergeben um nur ein Zählkriterium und nicht zwei zu haben. Und die ArrayList  in der BirthdayKListControl wird im Moment nicht gebraucht.
            birthdayKListControl.GroupHeaderCount(birthdayKListControl.CountSelectedCategories());
        }
		#endregion Events Filter
		/// <summary>
		/// Restores the header and the category search state from the menu check, which still holds
		/// the last committed value, then re-filters the kept items.
		/// </summary>
		private void mi_CalendarEntriesCategoriesCancel_Click(object sender, System.EventArgs e)
		{
			this.ManilaBirthdayHeader.Text = LanguageRead("CalendarEntries", "Calendar Entries");
            _categorySearchActive = this.mi_CalendarEntriesCategorySearch.Checked;
            buildCheckBoxList(true);
            this.Menu = mm_CalendarEntries;
            
		}
        /// <summary>
        /// Commits the switch and the checked categories to the search set and re-filters the
        /// check-box list.
        /// </summary>
        private void mi_CalendarEntriesCategoriesOK_Click(object sender, System.EventArgs e)
        {
            #region Übernahme Kategorie Filter
            this.mi_CalendarEntriesCategorySearch.Checked = _categorySearchActive;
			// This overwrites the list control's filter flag; mi_CalendarEntriesBack_Click sets it
			// back to the birthday list's value.
			birthdayKListControl.categoryFilterAktiv = _categorySearchActive;

            // The search set is rebuilt from scratch from the checked category items.
            birthdayKListControl.htSearchCategories.Clear();
            foreach (CategoryPanelCheckBoxItem ccb in birthdayKListControl.CategoryItems)
            {
                if (ccb.Checked)
                {
                    birthdayKListControl.htSearchCategories.Add(ccb.Category, ccb.Category);
                }
            }
            
            #endregion Übernahme Kategorie Filter

            // Keeps existing check items and their marks; only visibility changes.
            buildCheckBoxList(true);
            this.Menu = mm_CalendarEntries;
            
        }

		#endregion Calendar EntriesCategories

        #endregion Calendar Entries

        #region Settings

        /// <summary>
        /// Builds the settings screen from the config. The on/off rows only show values here;
        /// mi_SettingsOK_Click reads them back and saves.
        /// </summary>
        private void mi_Settings_Click(object sender, System.EventArgs e)
        {
            if (_search)
                HideSearch();

            this.Menu = mm_Settings;
            birthdayKListControl.Clear(true);
			this.ManilaBirthdayHeader.Text = LanguageRead("Settings", "Settings");

			#region Application Settingss

			#region Application
            ManilaPanelGroupSeparatorItem mpgsi = new ManilaPanelGroupSeparatorItem();
			// Group separators divide the screen into application, entry, calendar and reminder
			// sections.
			birthdayKListControl.AddSeperator(mpgsi);
			mpgsi.ForeColor = Color.White;
            mpgsi.Text_left = LanguageRead("Application", "Application");

            // The button shows the current language's NAME from the language file and opens the
            // language list.
            languageSet = new ManilaPanelExtButtonItem();
            birthdayKListControl.AddItem(languageSet);
            languageSet.ButtonWidthFactor = 40;
			// Sprache finden
            languageSet.ButtonText = lng.Settings["Languages"][language]["NAME"].Value;
            languageSet.MainText = LanguageRead("Language", "Language") + ":";
            languageSet.OnClick += new ManilaPanelExtButtonItem.OnClickEventHandler(languageSet_OnClick);

			// maximized
			maximizedOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			maximizedOnOff.MainText = LanguageRead("maximized", "maximized") + ":";
            maximizedOnOff.SecondaryText = LanguageRead("ApplicationFullScreen","application full screen");
			// Each on/off row starts from its saved boolean: true shows On, false shows Off.
			maximizedOnOff.CurrentStatus = (cfg.Settings["MaximizedOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(maximizedOnOff);
            // version in titel
            ShowVersionOnTitelOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            ShowVersionOnTitelOnOff.MainText = LanguageRead("Titel", "titel") + ":";
            ShowVersionOnTitelOnOff.SecondaryText = LanguageRead("ShowVersionOnTitelOnOff", "show vesion on titel");
            ShowVersionOnTitelOnOff.CurrentStatus = (cfg.Settings["ShowVersionOnTitelOnOff"].boolValue) ?
                MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
            birthdayKListControl.AddItem(ShowVersionOnTitelOnOff);
			#endregion Application

			#region BirthdayEntry
            ManilaPanelGroupSeparatorItem mpgsi2 = new ManilaPanelGroupSeparatorItem();
			birthdayKListControl.AddSeperator(mpgsi2);
			mpgsi2.ForeColor = Color.White;
            mpgsi2.Text_left = LanguageRead("BirthdayEntry", "Birthday/Anniversary Entry");

			#region Name
			nameSet = new ManilaPanelExtButtonItem();
			birthdayKListControl.AddItem(nameSet);
			nameSet.ButtonWidthFactor = 25;
            nameSet.ButtonText = LanguageRead("Select", "select");
            nameSet.MainText = LanguageRead("Name", "Name") + ":";
            // Shows the chosen name format with translated labels, e.g. "Firstname Lastname" for
            // cb1.
            nameSet.SecondaryText = NameCheckBoxToString(nameCheckBox);
            nameSet.OnClick += new ManilaPanelExtButtonItem.OnClickEventHandler(nameSet_OnClick);

            // ShowRemainingDays
			showRemainingDaysOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            showRemainingDaysOnOff.MainText = LanguageRead("ShowRemainingDaysOnOff", "show remaining days") + ":";
            showRemainingDaysOnOff.SecondaryText = LanguageRead("IfStartIsToday","if start ist today");
			// Remaining days are only used when the list starts at today (see buildList).
			showRemainingDaysOnOff.CurrentStatus = (cfg.Settings["ShowRemainingDaysOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(showRemainingDaysOnOff);

			// ShowRemainingDaysBeforeName
            showRemainingDaysBeforeNameOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			showRemainingDaysBeforeNameOnOff.MainText = LanguageRead("RemainingDaysBeforeNameOnOff", "remaining days before name") + ":";
            showRemainingDaysBeforeNameOnOff.SecondaryText = "";
			showRemainingDaysBeforeNameOnOff.CurrentStatus = (cfg.Settings["RemainingDaysBeforeNameOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(showRemainingDaysBeforeNameOnOff);

            // ShowAge
            showAgeOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            showAgeOnOff.MainText = LanguageRead("ShowAgeOnOff", "show age") + ":";
            showAgeOnOff.SecondaryText = "";
            showAgeOnOff.CurrentStatus = (cfg.Settings["ShowAgeOnOff"].boolValue) ?
                MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
            birthdayKListControl.AddItem(showAgeOnOff);


            // ShowAnniversaryCount
			showAnniversaryCountOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			showAnniversaryCountOnOff.MainText = LanguageRead("ShowAnniversaryCountOnOff", "show anniversary count") + ":";
			showAnniversaryCountOnOff.SecondaryText = "";
			showAnniversaryCountOnOff.CurrentStatus = (cfg.Settings["ShowAnniversaryCountOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(showAnniversaryCountOnOff);
			#endregion Name


            // Past Entries
            showPastEntriesOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            // Controls whether buildList moves the start back by up to three earlier entries.
            showPastEntriesOnOff.MainText = LanguageRead("PastEntries", "past birthdays") + ":";
            showPastEntriesOnOff.SecondaryText = LanguageRead("ShowPastEntries", "show 3 past");
            showPastEntriesOnOff.CurrentStatus = (cfg.Settings["ShowPastEntriesOnOff"].boolValue) ?
                MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;

            birthdayKListControl.AddItem(showPastEntriesOnOff);
			#endregion BirthdayEntry
			
			#region CalendarEntry
            ManilaPanelGroupSeparatorItem mpgsi3 = new ManilaPanelGroupSeparatorItem();
			birthdayKListControl.AddSeperator(mpgsi3);
			mpgsi3.ForeColor = Color.White;
            mpgsi3.Text_left = LanguageRead("CalendarEntry", "Calendar Entry");
			#region Subject
			subjectSet = new ManilaPanelExtButtonItem();
			birthdayKListControl.AddItem(subjectSet);
			subjectSet.ButtonWidthFactor = 25;
            subjectSet.ButtonText = LanguageRead("Select", "select");
			subjectSet.MainText = LanguageRead("Subject", "Subject") + ":";
			// Shows the chosen subject format with translated labels, or "Custom" for cb7.
			subjectSet.SecondaryText = SubjectCheckBoxToString(subjectCheckBox);
			subjectSet.OnClick += new ManilaPanelExtButtonItem.OnClickEventHandler(subjectSet_OnClick);

			// ShowAge
            showAge2OnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            showAge2OnOff.MainText = LanguageRead("ShowAgeOnOff", "show age") + ":";
            showAge2OnOff.SecondaryText = LanguageRead("IfNonRecurringEntry", "if non recurring Entry");
            // Age in the subject applies to one-off entries only (see MakeCalendarEntries).
            showAge2OnOff.CurrentStatus = (cfg.Settings["ShowAge2OnOff"].boolValue) ?
                MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
            birthdayKListControl.AddItem(showAge2OnOff);

            #endregion Subject

            #region Confidentiality

			privatOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			privatOnOff.MainText = LanguageRead("Confidentiality", "confidentiality") + ":";
			privatOnOff.SecondaryText = LanguageRead("Privat", "set entry as privat");
			privatOnOff.CurrentStatus = (cfg.Settings["PrivatOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(privatOnOff);
            #endregion Confidentiality

            #region Status
			busyOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			busyOnOff.MainText = LanguageRead("Status", "status") + ":";
			busyOnOff.SecondaryText = LanguageRead("Busy", "set status busy");
			busyOnOff.CurrentStatus = (cfg.Settings["BusyOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(busyOnOff);
            #endregion Status
			#endregion CalendarEntry
			
			#region Reminder
            ManilaPanelGroupSeparatorItem mpgsi4 = new ManilaPanelGroupSeparatorItem();
			birthdayKListControl.AddSeperator(mpgsi4);
			mpgsi4.ForeColor = Color.White;
            mpgsi4.Text_left = LanguageRead("Reminder", "Reminder");
			
            #region Aktiv
			// The reminder switch; turning it on opens the reminder dialog and enables the three
			// options below.
			reminderOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			reminderOnOff.MainText = LanguageRead("Active", "active");
            reminderOnOff.SecondaryText = LanguageRead("ClickForSettings","click for settings");
			reminderOnOff.CurrentStatus = (cfg.Settings["ReminderOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(reminderOnOff);
            // Clicking the row opens the reminder time dialog; the status change enables or
            // disables the sub-options.
            reminderOnOff.OnClick += new ManilaPanelOnOffItem.OnClickEventHandler(reminderOnOff_OnClick);
            reminderOnOff.StatusChanged += new ManilaPanelOnOffItem.StatusChangedEventHandler(reminderOnOff_StatusChanged);

            reminderRepeatOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
            reminderRepeatOnOff.MainText = LanguageRead("Repeat", "repeat");
            reminderRepeatOnOff.SecondaryText = LanguageRead("UntilDismiss", "repeat until dismiss");
            reminderRepeatOnOff.CurrentStatus = (cfg.Settings["ReminderRepeatOnOff"].boolValue) ?
                MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
            birthdayKListControl.AddItem(reminderRepeatOnOff);
            
			reminderLEDOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			reminderLEDOnOff.MainText = LanguageRead("FlashLED", "flash LED");
            reminderLEDOnOff.SecondaryText = LanguageRead("GreenLED", "flash green LED");
			reminderLEDOnOff.CurrentStatus = (cfg.Settings["ReminderLEDOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(reminderLEDOnOff);
            
			reminderVibrateOnOff = new MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem();
			reminderVibrateOnOff.MainText = LanguageRead("Vibrate", "vibrate");
	   		reminderVibrateOnOff.SecondaryText = "";
			reminderVibrateOnOff.CurrentStatus = (cfg.Settings["ReminderVibrateOnOff"].boolValue) ?
				MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On : MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.Off;
			birthdayKListControl.AddItem(reminderVibrateOnOff);

            #endregion Aktiv

			#endregion Reminder
			
			#endregion Application Settings

            //Damit der Separatorpanel am Ende ist.
            birthdayKListControl.AddItem(_spEnd);
        }

        /// <summary>
        /// Lists each language under Languages as a check item, with the current one checked;
        /// exactly one stays checked.
        /// </summary>
        private void languageSet_OnClick(object sender)
        {
            this.Menu = mm_Language;
            this.birthdayKListControl.Clear(true);
            this.ManilaBirthdayHeader.Text = LanguageRead("Language", "Language");


            #region Sprachliste
            string NativeName;
            // Each child name of Languages is a language section name and the item's Language
            // value.
            foreach (ConfigSetting s in lng.Settings["Languages"].Children())
            {
                LanguagePanelCheckBoxItem lang = new LanguagePanelCheckBoxItem(s.Name);

                birthdayKListControl.AddItem(lang);

                // Shows NAME, followed by the lowercase "name" entry in parentheses when that
                // entry is not empty.
                NativeName = lng.Settings["Languages"][s.Name]["NAME"].Value;
                if (lng.Settings["Languages"][s.Name]["name"].Value != "")
                     NativeName += " (" + lng.Settings["Languages"][s.Name]["name"].Value + ")";
                
	           	lang.MainText = NativeName;
	           	
				// A creator text over 20 characters is shown alone in angle brackets; shorter ones
				// get the translated "translated by" prefix.
				if (lng.Settings["Languages"][s.Name]["CREATOR"].Value.Length > 20)
	            	lang.SecondaryText = "<" + lng.Settings["Languages"][s.Name]["CREATOR"].Value + ">";
				else
					lang.SecondaryText = LanguageRead("TranslatedBy", "translated by") + " <" + lng.Settings["Languages"][s.Name]["CREATOR"].Value + ">";
				
				lang.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(languageItem_OnClick);
                lang.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(languageItem_StatusChanged);
                // Marks the language in use.
                if (s.Name == language)
                    lang.Checked = true;
            }
            #endregion Sprachliste
        }

        /// <summary>
        /// Keeps exactly one item checked. Checking one unchecks the others with the handler
        /// detached, so those changes do not re-enter here. Unchecking the checked one checks it
        /// again.
        /// </summary>
        private void languageItem_StatusChanged(object Sender, bool Checked)
        {
            if (Checked)
            {
                foreach (LanguagePanelCheckBoxItem lang in birthdayKListControl.Items)
                {
                    if (lang != (Sender as LanguagePanelCheckBoxItem))
                    {
                        lang.StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(languageItem_StatusChanged);
                        lang.Checked = false;
                        lang.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(languageItem_StatusChanged);
                    }
                }
            }
            else
            {
                (Sender as LanguagePanelCheckBoxItem).StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(languageItem_StatusChanged);
                (Sender as LanguagePanelCheckBoxItem).Checked = true;
                (Sender as LanguagePanelCheckBoxItem).StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(languageItem_StatusChanged);
            }
        }

        /// <summary>
        /// A tap only ever checks an item; unchecking happens through the status handler of the
        /// newly checked one.
        /// </summary>
        private void languageItem_OnClick(object Sender)
        {
            if (!(Sender as LanguagePanelCheckBoxItem).Checked)
                (Sender as LanguagePanelCheckBoxItem).Checked = true;
        }

        /// <summary>
        /// Applies the checked language to the form (the loop variable shadows the field, hence
        /// this.language), relabels the menus and returns to settings. It is saved only by Settings
        /// OK or Quit.
        /// </summary>
        private void mi_LanguageOK_Click(object sender, System.EventArgs e)
        {
            foreach (LanguagePanelCheckBoxItem language in birthdayKListControl.Items)
            {
                if (language.Checked)
                {
                    // The first checked item wins; the radio handling leaves only one.
                    this.language = language.Language;
                    break;
                }
            }

            // Menu captions switch to the new language at once.
            SetMenuItemText();
            
            // Rebuilds the settings screen so its texts use the new language.
            mi_Settings_Click(null, null);
        }

        private void mi_LanguageCancel_Click(object sender, System.EventArgs e)
        {
            // Returns to settings without changing the language.
            mi_Settings_Click(null, null);
        }

        #region Subject

        /// <summary>
        /// Maps an option key to its subject pattern. Any other key falls back to "%b: %fn %ln",
        /// and cb7 returns the stored custom pattern.
        /// </summary>
        private string SubjectCheckBoxToPattern(string cb)
        {
            string s = "%b: %fn %ln";
            switch (cb)
            {
                case "cb1": s = "%b: %fn %ln"; break; // %b: Anniversary oder Birthday
                case "cb2": s = "%b: %ln, %fn"; break;// %b: Anniversary oder Birthday
                case "cb3": s = "%fn %ln"; break;
                case "cb4": s = "%ln, %fn"; break;
                case "cb5": s = "%b: %fsa"; break;// %b: Anniversary oder Birthday
                case "cb6": s = "%fsa"; break;
                // cb7 yields whatever SubjectPattern holds, so saving with cb7 keeps the custom
                // text.
                case "cb7": s = cfg.Settings["SubjectPattern"].Value; break;
            }
            return s;
        }

        /// <summary>
        /// Readable version of a subject option: placeholders are replaced with translated labels.
        /// Example: cb2 gives "Birthday: Lastname, Firstname"; cb7 gives the translated "Custom".
        /// </summary>
        private string SubjectCheckBoxToString(string cb)
        {
            string s = "%b: %fn %ln";
            if (cb != "cb7")
                s = SubjectCheckBoxToPattern(cb);
            else
                s = LanguageRead("Custom","Custom");

            // Replacement order is safe, because no placeholder is a prefix of another that is
            // replaced later.
            s = s.Replace("%b", LanguageRead("Birthday", "Birthday"));
            s = s.Replace("%fn", LanguageRead("Firstname", "Firstname"));
            s = s.Replace("%ln", LanguageRead("Lastname", "Lastname"));
            s = s.Replace("%fsa", LanguageRead("FieldSaveAs","Field: ''save as''"));
            s = s.Replace("%y", LanguageRead("BirthdayYear", "year of birthday"));
            s = s.Replace("%a", LanguageRead("Age", "Age"));
            
            return s;
        }
        /// <summary>
        /// Builds the subject choice screen with seven options and, when cb7 is chosen, a button to
        /// edit the custom pattern.
        /// </summary>
        private void subjectSet_OnClick(object sender)
        {
            this.Menu = mm_Subject;
            this.birthdayKListControl.Clear(true);
            this.cbSubject.Clear();
            // The snapshot for Cancel is taken only when opened from settings. Internal rebuilds
            // pass null, so the value from before the screen opened survives them.
            if (sender != null)
                subjectCheckBoxOnOpen = subjectCheckBox;
            this.ManilaBirthdayHeader.Text = LanguageRead("Subject", "Subject");
 
            #region SubjectListe 
			//  cb1		%b: %fn %ln
			//	cb2		%b: %ln, %fn
			//	cb3		%fn %ln
			//	cb4		%ln, %fn
			//	cb5		%b: %fsa
			//	cb6		%fsa

            cb1 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            // The same steps follow for each of the seven options: add to the list, show the
            // readable pattern, check the current one, wire the handlers and add to cbSubject.
            birthdayKListControl.AddItem(cb1);
            cb1.MainText = "1. " + LanguageRead("Subject", "Subject") + ":";
            cb1.SecondaryText = SubjectCheckBoxToString("cb1");
            if (subjectCheckBox == "cb1")
                cb1.Checked = true;
            cb1.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb1.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb1);

            cb2 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb2);
            cb2.MainText = "2. " + LanguageRead("Subject", "Subject") + ":";
            cb2.SecondaryText = SubjectCheckBoxToString("cb2");
            if (subjectCheckBox == "cb2")
                cb2.Checked = true;
            cb2.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb2.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb2);

            cb3 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb3);
            cb3.MainText = "3. " + LanguageRead("Subject", "Subject") + ":";
            cb3.SecondaryText = SubjectCheckBoxToString("cb3");
            if (subjectCheckBox == "cb3")
                cb3.Checked = true;
            cb3.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb3.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb3);

            cb4 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb4);
            cb4.MainText = "4. " + LanguageRead("Subject", "Subject") + ":";
            cb4.SecondaryText = SubjectCheckBoxToString("cb4");
            if (subjectCheckBox == "cb4")
                cb4.Checked = true;
            cb4.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb4.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb4);

            cb5 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb5);
            cb5.MainText = "5. " + LanguageRead("Subject", "Subject") + ":";
            cb5.SecondaryText = SubjectCheckBoxToString("cb5");
            if (subjectCheckBox == "cb5")
                cb5.Checked = true;
            cb5.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb5.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb5);

            cb6 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb6);
            cb6.MainText = "6. " + LanguageRead("Subject", "Subject") + ":";
            cb6.SecondaryText = SubjectCheckBoxToString("cb6");
            if (subjectCheckBox == "cb6")
                cb6.Checked = true;
            cb6.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb6.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb6);

            cb7 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb7);
            cb7.MainText = "7. " + LanguageRead("CustomSubject", "Custom Subject") + ":";
            // The custom option shows no pattern text; the edit button below holds it.
            cb7.SecondaryText = "";
            if (subjectCheckBox == "cb7")
                cb7.Checked = true;
            cb7.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(SubjectCheckBoxItem_OnClick);
            cb7.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            cbSubject.Add(cb7);

            // The edit button exists only while cb7 is checked, which is why the status handler
            // rebuilds the screen.
            if (cb7.Checked)
            {
                CustomSubjectSet = new ManilaPanelExtButtonItem();
                birthdayKListControl.AddItem(CustomSubjectSet);
                CustomSubjectSet.ButtonWidthFactor = 80;
                CustomSubjectSet.ShowSeperator = false;
                CustomSubjectSet.ButtonText = LanguageRead("DefineCustomSubject","define custom subject");
                CustomSubjectSet.OnClick += new ManilaPanelExtButtonItem.OnClickEventHandler(CustomSubjectSet_OnClick);
            }
            #endregion SubjectListe
        }

        /// <summary>
        /// Same radio logic as the language list, over cbSubject. It then stores the checked key
        /// and rebuilds the screen so the custom button appears or disappears.
        /// </summary>
        void SubjectCheckBoxItem_StatusChanged(object Sender, bool Checked)
        {
            if (Checked)
            {
                foreach (ManilaPanelCheckBoxItem cbx in cbSubject)
                {
                    if (cbx != (Sender as ManilaPanelCheckBoxItem))
                    {
                        cbx.StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
                        cbx.Checked = false;
                        cbx.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
                    }
                }
            }
            else
            {
                (Sender as ManilaPanelCheckBoxItem).StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
                (Sender as ManilaPanelCheckBoxItem).Checked = true;
                (Sender as ManilaPanelCheckBoxItem).StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(SubjectCheckBoxItem_StatusChanged);
            }
            // Later checks win, so with one item checked exactly that key is stored.
            if (cb1.Checked)
                subjectCheckBox = "cb1";
            if (cb2.Checked)
                subjectCheckBox = "cb2";
            if (cb3.Checked)
                subjectCheckBox = "cb3";
            if (cb4.Checked)
                subjectCheckBox = "cb4";
            if (cb5.Checked)
                subjectCheckBox = "cb5";
            if (cb6.Checked)
                subjectCheckBox = "cb6";
            if (cb7.Checked)
                subjectCheckBox = "cb7";
            // Passing null rebuilds without touching subjectCheckBoxOnOpen.
            subjectSet_OnClick(null);
        }

        /// <summary>
        /// A tap only ever checks an item.
        /// </summary>
        void SubjectCheckBoxItem_OnClick(object Sender)
        {
            if (!(Sender as ManilaPanelCheckBoxItem).Checked)
                (Sender as ManilaPanelCheckBoxItem).Checked = true;

        }
        /// <summary>
        /// Keeps the chosen key in memory; Settings OK saves it and turns it into SubjectPattern.
        /// </summary>
        private void mi_SubjectOK_Click(object sender, System.EventArgs e)
        {
            if (cb1.Checked)
                subjectCheckBox = "cb1";
            if (cb2.Checked)
                subjectCheckBox = "cb2";
            if (cb3.Checked)
                subjectCheckBox = "cb3";
            if (cb4.Checked)
                subjectCheckBox = "cb4";
            if (cb5.Checked)
                subjectCheckBox = "cb5";
            if (cb6.Checked)
                subjectCheckBox = "cb6";
            if (cb7.Checked)
                subjectCheckBox = "cb7";

            mi_Settings_Click(null, null);
        }

        /// <summary>
        /// Restores the key from when the screen was opened and returns to settings.
        /// </summary>
        private void mi_SubjectCancel_Click(object sender, System.EventArgs e)
        {
            subjectCheckBox = subjectCheckBoxOnOpen;
            mi_Settings_Click(null, null);
        }
        #endregion Subject

        #region CustomSubject

        /// <summary>
        /// Hides the list and shows a label, the pattern text box and a read-only legend of the
        /// placeholders.
        /// </summary>
        private void CustomSubjectSet_OnClick(object sender)
        {
            this.Menu = mm_CustomSubject;

            this.birthdayKListControl.Clear(true);
            // The list stays hidden until OK or Cancel, so these controls can take its place.
            this.birthdayKListControl.Visible = false;
            this.ManilaBirthdayHeader.Text = LanguageRead("CustomSubject", "Custom Subject");

            // A new label on every visit; removeCustomSubjectSet disposes it.
            lb1 = new Label();
            this.Controls.Add(lb1);
            lb1.Text = LanguageRead("lbCustomSubject","custom subject text") + ":";
            
            lb1.Width = ManilaBirthdayHeader.Width;
            lb1.Height = 30;
            lb1.Top = ManilaBirthdayHeader.Bottom + 20;
            
            // The text box is created once and only hidden afterwards.
            if (tbSubjectPattern == null)
            {
                tbSubjectPattern = new ManilaNewTextBox();
                this.Controls.Add(tbSubjectPattern);
            }
            else
            {
                tbSubjectPattern.Visible = true;
            }
            tbSubjectPattern.Width = ManilaBirthdayHeader.Width;
            tbSubjectPattern.Top = lb1.Bottom + 10;
            // The box starts with the stored custom pattern.
            tbSubjectPattern.Text = cfg.Settings["SubjectPattern"].Value;

            // A new legend box on every visit; disabled so it cannot take focus.
            tbPatternDescription = new System.Windows.Forms.TextBox();
            this.Controls.Add(tbPatternDescription);
            tbPatternDescription.Multiline = true;
            tbPatternDescription.Width = ManilaBirthdayHeader.Width - 20;
            tbPatternDescription.Height = 200;
            tbPatternDescription.Top = tbSubjectPattern.Bottom + 20;
            tbPatternDescription.Left = 10;
            tbPatternDescription.ReadOnly = true;
            tbPatternDescription.Enabled = false;
            // Legend of placeholders with translated meanings. %b is not listed here, but
            // MakeCalendarEntries replaces it in any pattern.
            tbPatternDescription.Text = "%fn : " + LanguageRead("Firstname", "Firstname") + nl;
            tbPatternDescription.Text += "%ln : " + LanguageRead("Lastname", "Lastname") + nl;
            tbPatternDescription.Text += "%fsa : " + LanguageRead("FieldSaveAs","Field: ''save as''") + nl;
            tbPatternDescription.Text += "%a : " + LanguageRead("Age", "Age") + nl;
            tbPatternDescription.Text += "%y : " + LanguageRead("BirthdayYear", "year of birthday");

            // Focus and input panel are ready for typing.
            tbSubjectPattern.Focus();
            sip.Enabled = true;


        }
        /// <summary>
        /// Removes and disposes the label and legend, and only hides the text box so the next visit
        /// can reuse it.
        /// </summary>
        private void removeCustomSubjectSet()
        {
            this.Controls.Remove(lb1);
            lb1.Dispose();
            tbSubjectPattern.Visible = false;
            this.Controls.Remove(tbPatternDescription);
            tbPatternDescription.Dispose();
        }
        /// <summary>
        /// Writes the text into SubjectPattern in memory only and returns to the subject screen.
        /// Settings OK keeps it, because SubjectCheckBoxToPattern("cb7") returns this stored value.
        /// </summary>
        private void mi_CustomSubjectOK_Click(object sender, System.EventArgs e)
        {
            birthdayKListControl.Visible = true;
            sip.Enabled= false;
            cfg.Settings["SubjectPattern"].Value = tbSubjectPattern.Text;
            removeCustomSubjectSet();
            subjectSet_OnClick(null);
        }

        /// <summary>
        /// Discards the typed text and returns to the subject screen.
        /// </summary>
        private void mi_CustomSubjectCancel_Click(object sender, System.EventArgs e)
        {
            birthdayKListControl.Visible = true;
            sip.Enabled = false;
            removeCustomSubjectSet();
            subjectSet_OnClick(null);
        }
        #endregion CustomSubject

        #region Reminder
        /// <summary>
        /// Turning reminders on enables the LED, repeat and vibrate rows and opens the time dialog
        /// at once; turning them off only disables those rows.
        /// </summary>
        void reminderOnOff_StatusChanged(ManilaOnOffSwitch.Status Status)
        {
            if (Status == MichyPrima.ManilaDotNetSDK.ManilaOnOffSwitch.Status.On)
            {
                reminderLEDOnOff.Enabled = true;
                reminderRepeatOnOff.Enabled = true;
                reminderVibrateOnOff.Enabled = true;
                
                reminderOnOff_OnClick(null);
			}
            else
            {
                reminderLEDOnOff.Enabled = false;
                reminderRepeatOnOff.Enabled = false;
                reminderVibrateOnOff.Enabled = false;
            }
        }
        /// <summary>
        /// Modal dialog for reminder time and the on-the-day / days-before choice, prefilled from
        /// the config and saved at once on OK.
        /// </summary>
        void reminderOnOff_OnClick(object Sender)
        {
            frmReminderSettings reminder = new frmReminderSettings();
            // damit andere Vollbild übernehmen
            reminder.WindowState = this.WindowState;
            reminder.ReminderSettingsHeader.Text = LanguageRead("ReminderSettings", "Reminder Settings");

            reminder.lb_ReminderTime.Text = LanguageRead("AtTime","at time");
            string time = cfg.Settings["ReminderTime"].Value;
            // Only the time of day of this value matters; on OK the setting is rebuilt from its
            // hours and minutes.
            reminder.dtp_Time.Value = new DateTime(2001, 1, 1, System.Convert.ToInt16(time.Split(':')[0]), System.Convert.ToInt16(time.Split(':')[1]), 0);

            reminder.lb_ThisDay.Text = LanguageRead("ThisDay", "at Birthday");
            reminder.mcb_ThisDay.Checked = cfg.Settings["ReminderThisDay"].boolValue;
            reminder.lb_DaysBefore.Text = LanguageRead("DaysBefore", "days before");
            // The two check boxes hold opposite values of ReminderThisDay.
            reminder.mcb_DaysBefore.Checked = !(cfg.Settings["ReminderThisDay"].boolValue);
            reminder.ud_DaysBefore.Value = System.Convert.ToInt16(cfg.Settings["ReminderDaysBefore"].Value);
            
            DialogResult DR = reminder.ShowDialog();
            if (DR == DialogResult.OK)
            {
                // Stored as two-digit "HH:MM". Example: 7:05 is saved as "07:05", the format
                // MakeCalendarEntries splits on the colon.
                cfg.Settings["ReminderTime"].Value = reminder.dtp_Time.Value.TimeOfDay.Hours.ToString("D2") + ":" + reminder.dtp_Time.Value.TimeOfDay.Minutes.ToString("D2");
                cfg.Settings["ReminderThisDay"].boolValue = reminder.mcb_ThisDay.Checked;
                cfg.Settings["ReminderDaysBefore"].Value = reminder.ud_DaysBefore.Value.ToString();
                // Unlike most settings, reminder values are saved here and not on Settings OK.
                cfg.Save(configFile);
            }
            // The dialog is disposed after both OK and Cancel.
            reminder.Dispose();

        }
        #endregion Reminder

        #region Name
        /// <summary>
        /// Maps a name option key to its pattern: cb1 first-last, cb2 last-comma-first, cb3 FileAs.
        /// Other keys fall back to the same default as the subject mapping.
        /// </summary>
        private string NameCheckBoxToPattern(string cb)
        {
            string s = "%b: %fn %ln";
            switch (cb)
            {
                case "cb1": s = "%fn %ln"; break; // first then last
                case "cb2": s = "%ln, %fn"; break;// last then first
                case "cb3": s = "%fsa"; break;    // save as
            }
            return s;
        }
        /// <summary>
        /// Readable version of a name option with translated labels, e.g. cb2 gives "Lastname,
        /// Firstname".
        /// </summary>
        private string NameCheckBoxToString(string cb)
        {
            string s = "%fn %ln";
            s = NameCheckBoxToPattern(cb);
            s = s.Replace("%fn", LanguageRead("Firstname", "Firstname"));
            s = s.Replace("%ln", LanguageRead("Lastname", "Lastname"));
            s = s.Replace("%fsa", LanguageRead("FieldSaveAs", "Field: ''save as''"));

            return s;
        }

        /// <summary>
        /// Builds the name choice screen with three options, reusing cb1 to cb3 and cbName.
        /// </summary>
        private void nameSet_OnClick(object sender)
        {
            this.Menu = mm_Name;
            this.birthdayKListControl.Clear(true);
            this.cbName.Clear();
            // The snapshot for Cancel is taken only when opened from settings, not on internal
            // rebuilds.
            if (sender != null)
                nameCheckBoxOnOpen = nameCheckBox;
            this.ManilaBirthdayHeader.Text = LanguageRead("Name", "Name");

            // These assignments replace the cb1 to cb3 objects the subject screen created; from
            // now on the name handlers read them.
            cb1 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb1);
            cb1.MainText = "1. " + LanguageRead("Name", "Name") + ":";
            cb1.SecondaryText = NameCheckBoxToString("cb1");
            if (nameCheckBox == "cb1")
                cb1.Checked = true;
            cb1.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(NameCheckBoxItem_OnClick);
            cb1.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
            cbName.Add(cb1);

            cb2 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb2);
            cb2.MainText = "2. " + LanguageRead("Name", "Name") + ":";
            cb2.SecondaryText = NameCheckBoxToString("cb2");
            if (nameCheckBox == "cb2")
                cb2.Checked = true;
            cb2.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(NameCheckBoxItem_OnClick);
            cb2.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
            cbName.Add(cb2);

            cb3 = new MichyPrima.ManilaDotNetSDK.ManilaPanelCheckBoxItem();
            birthdayKListControl.AddItem(cb3);
            cb3.MainText = "3. " + LanguageRead("Name", "Name") + ":";
            cb3.SecondaryText = NameCheckBoxToString("cb3");
            if (nameCheckBox == "cb3")
                cb3.Checked = true;
            cb3.OnClick += new ManilaPanelCheckBoxItem.OnClickEventHandler(NameCheckBoxItem_OnClick);
            cb3.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
            cbName.Add(cb3);
        }
        /// <summary>
        /// Same radio logic over cbName. It then stores the checked key and rebuilds the screen.
        /// </summary>
        void NameCheckBoxItem_StatusChanged(object Sender, bool Checked)
        {
            if (Checked)
            {
                foreach (ManilaPanelCheckBoxItem cbx in cbName)
                {
                    if (cbx != (Sender as ManilaPanelCheckBoxItem))
                    {
                        cbx.StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
                        cbx.Checked = false;
                        cbx.StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
                    }
                }
            }
            else
            {
                (Sender as ManilaPanelCheckBoxItem).StatusChanged -= new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
                (Sender as ManilaPanelCheckBoxItem).Checked = true;
                (Sender as ManilaPanelCheckBoxItem).StatusChanged += new ManilaPanelCheckBoxItem.StatusChangedEventHandler(NameCheckBoxItem_StatusChanged);
            }
            if (cb1.Checked)
                nameCheckBox = "cb1";
            if (cb2.Checked)
                nameCheckBox = "cb2";
            if (cb3.Checked)
                nameCheckBox = "cb3";
            // Passing null rebuilds without touching nameCheckBoxOnOpen.
            nameSet_OnClick(null);
        }

        /// <summary>
        /// A tap only ever checks an item.
        /// </summary>
        void NameCheckBoxItem_OnClick(object Sender)
        {
            if (!(Sender as ManilaPanelCheckBoxItem).Checked)
                (Sender as ManilaPanelCheckBoxItem).Checked = true;
        }
        /// <summary>
        /// Keeps the chosen key in memory; Settings OK saves it.
        /// </summary>
        private void mi_NameOK_Click(object sender, System.EventArgs e)
        {
            if (cb1.Checked)
                nameCheckBox = "cb1";
            if (cb2.Checked)
                nameCheckBox = "cb2";
            if (cb3.Checked)
                nameCheckBox = "cb3";

            mi_Settings_Click(null, null);
        }

        /// <summary>
        /// Restores the key from when the screen was opened and returns to settings.
        /// </summary>
        private void mi_NameCancel_Click(object sender, System.EventArgs e)
        {
            nameCheckBox = nameCheckBoxOnOpen;
            mi_Settings_Click(null, null);
        }
        #endregion Name

        /// <summary>
        /// Leaves settings without saving. The language goes back to the saved one, menus are
        /// relabelled and the birthday list is rebuilt.
        /// </summary>
        private void mi_SettingsCancel_Click(object sender, System.EventArgs e)
        {
            #region Language
            language = cfg.Settings["Language"].Value;
            #endregion Language

            // Menu texts may have changed through the language screen, so they are set again.
            SetMenuItemText();
            birthdayKListControl.FromBeginning = fromBeginning;
            buildList();
            this.Menu = mm_ManilaBirthday;
        }

        /// <summary>
        /// Stores every setting from the settings screen and its sub-screens, saves the file, then
        /// applies window state and list options and rebuilds the birthday list.
        /// </summary>
        private void mi_SettingsOK_Click(object sender, System.EventArgs e)
        {
            #region Language
            cfg.Settings["Language"].Value = language;
            #endregion Language

            #region Subject
            // The pattern is derived from the option key; for cb7 that is the custom text already
            // stored by the custom subject OK.
            cfg.Settings["SubjectPattern"].Value = SubjectCheckBoxToPattern(subjectCheckBox);
            cfg.Settings["SubjectCheckBox"].Value = subjectCheckBox;
            #endregion Subject

            #region Name
			// The name pattern and key are stored the same way.
			cfg.Settings["NamePattern"].Value = NameCheckBoxToPattern(nameCheckBox);
            cfg.Settings["NameCheckBox"].Value = nameCheckBox;
            #endregion Name

			#region BirthdayEntry
            // Each on/off row is read back as On = true, Off = false.
            cfg.Settings["ShowRemainingDaysOnOff"].boolValue = ((showRemainingDaysOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			cfg.Settings["RemainingDaysBeforeNameOnOff"].boolValue = ((showRemainingDaysBeforeNameOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            
            cfg.Settings["ShowAgeOnOff"].boolValue = ((showAgeOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            cfg.Settings["ShowAge2OnOff"].boolValue = ((showAge2OnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);

			cfg.Settings["ShowAnniversaryCountOnOff"].boolValue = ((showAnniversaryCountOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			#endregion BirthdayEntry

            #region CalendarEntry
			cfg.Settings["BusyOnOff"].boolValue = ((busyOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			cfg.Settings["PrivatOnOff"].boolValue = ((privatOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			#endregion CalendarEntry

			#region Application

			cfg.Settings["MaximizedOnOff"].boolValue = ((maximizedOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            cfg.Settings["ReminderOnOff"].boolValue = ((reminderOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			cfg.Settings["ReminderLEDOnOff"].boolValue = ((reminderLEDOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
			cfg.Settings["ReminderRepeatOnOff"].boolValue = ((reminderRepeatOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            cfg.Settings["ReminderVibrateOnOff"].boolValue = ((reminderVibrateOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            cfg.Settings["ShowPastEntriesOnOff"].boolValue = ((showPastEntriesOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);
            cfg.Settings["ShowVersionOnTitelOnOff"].boolValue = ((ShowVersionOnTitelOnOff.CurrentStatus == MichyPrima.ManilaDotNetSDK.ManilaPanelOnOffItem.Status.On) ? true : false);

			// One save after all values are set.
			cfg.Save(configFile);

			// Window state is applied at once from the saved switch.
			this.WindowState = (cfg.Settings["MaximizedOnOff"].boolValue) ? FormWindowState.Maximized : FormWindowState.Normal;

			#endregion Application Settings

            // The list control takes the new display options before buildList runs.
            birthdayKListControl.FromBeginning = fromBeginning;
            birthdayKListControl.ShowRemainingDays = cfg.Settings["ShowRemainingDaysOnOff"].boolValue;
            birthdayKListControl.RemainingDaysBeforeName = cfg.Settings["RemainingDaysBeforeNameOnOff"].boolValue;
            buildList();
            // Menu texts follow the saved language.
            SetMenuItemText();
            this.Menu = mm_ManilaBirthday;
        }


        #endregion Einstellungen

    }
}
