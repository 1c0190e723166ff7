namespace ManilaBirthday
{
    partial class frmManilaBirthday
    {
        private System.Windows.Forms.MainMenu mm_Language;
        private System.Windows.Forms.MainMenu mm_ManilaBirthday;
        private System.Windows.Forms.MenuItem mi_Quit;
        private System.Windows.Forms.MenuItem mi_Menu;
        private System.Windows.Forms.MenuItem mi_fromBeginning;
        private System.Windows.Forms.MenuItem mi_fromToday;
        private System.Windows.Forms.MenuItem mi_Trenner4;
        private System.Windows.Forms.MenuItem mi_about;
        private System.Windows.Forms.MenuItem mi_Trenner3;
        private System.Windows.Forms.MenuItem mi_CalendarEntries;
        private System.Windows.Forms.MenuItem mi_ShowAnniversaries;
        private System.Windows.Forms.MainMenu mm_CalendarEntries;
        private System.Windows.Forms.MenuItem mi_CalendarEntriesBack;
        private System.Windows.Forms.MenuItem mi_CalendarEntriesMenu;
        private System.Windows.Forms.MenuItem mi_SelectAll;
        private System.Windows.Forms.MenuItem mi_UnselectAll;
        private System.Windows.Forms.MenuItem mi_MakeRecurringEntries;
        private System.Windows.Forms.MenuItem mi_Trenner10;
        private System.Windows.Forms.MenuItem mi_SelectAllPicture;
        private System.Windows.Forms.MenuItem mi_SelectAllExisting;
        private System.Windows.Forms.MenuItem mi_DeleteSelectedEntries;
        private System.Windows.Forms.MainMenu mm_Settings;
        private System.Windows.Forms.MenuItem mi_SettingsCancel;
        private System.Windows.Forms.MenuItem mi_SettingsOK;
        private System.Windows.Forms.MenuItem mi_SelectAllAnniversaries;
        private System.Windows.Forms.MenuItem mi_ShowBirthdays;
        private System.Windows.Forms.MenuItem mi_MakeEntriesWithAge;
        private System.Windows.Forms.MenuItem mi_Refresh;
        private System.Windows.Forms.MenuItem mi_UnselectAllExisting;
        private System.Windows.Forms.MenuItem mi_Settings;

        private System.Windows.Forms.MenuItem mi_LanguageCancel;
        private System.Windows.Forms.MenuItem mi_LanguageOK;

        private System.Windows.Forms.MainMenu mm_Subject;
        private System.Windows.Forms.MenuItem mi_SubjectCancel;
        private System.Windows.Forms.MenuItem mi_SubjectOK;
        private System.Windows.Forms.MenuItem mi_Trenner1;
        private System.Windows.Forms.MenuItem mi_Trenner2;
        private System.Windows.Forms.MenuItem mi_DeleteAllExistingEntries;
        private System.Windows.Forms.MenuItem mi_Trenner11;
        private System.Windows.Forms.MenuItem mi_BirthdaySearch;
        private Microsoft.WindowsCE.Forms.InputPanel sip;
        private System.Windows.Forms.MenuItem mi_CalendarEntriesSearch;

        private System.Windows.Forms.MenuItem mi_Select;
        private System.Windows.Forms.MenuItem mi_Unselect;
        private System.Windows.Forms.MenuItem mi_SelectNone;
        private System.Windows.Forms.MenuItem mi_MakeEntries;
        private System.Windows.Forms.MenuItem mi_DeleteEntries;
        private System.Windows.Forms.MenuItem mi_DeleteAllRecurringEntries;
        private System.Windows.Forms.MenuItem mi_DeleteAllNonRecurringEntries;
		private System.Windows.Forms.MenuItem mi_Trenner12;
		private System.Windows.Forms.MenuItem mi_SaveSelection;
        private System.Windows.Forms.MenuItem mi_LoadSelection;
		private System.Windows.Forms.MainMenu mm_CustomSubject;
        private System.Windows.Forms.MenuItem mi_CustomSubjectCancel;
        private System.Windows.Forms.MenuItem mi_CustomSubjectOK;
        private System.Windows.Forms.MainMenu mm_Name;
        private System.Windows.Forms.MenuItem mi_NameCancel;
        private System.Windows.Forms.MenuItem mi_NameOK;
        private System.Windows.Forms.MenuItem mi_CategoryFilter;
		private System.Windows.Forms.MainMenu mm_Categories;
        private System.Windows.Forms.MenuItem mi_CategoriesCancel;
        private System.Windows.Forms.MenuItem mi_CategoriesOK;
		private System.Windows.Forms.MenuItem mi_CalendarEntriesCategorySearch;
        private System.Windows.Forms.MainMenu mm_CalendarEntriesCategories;
        private System.Windows.Forms.MenuItem mi_CalendarEntriesCategoriesCancel;
        private System.Windows.Forms.MenuItem mi_CalendarEntriesCategoriesOK;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mm_Language = new System.Windows.Forms.MainMenu();
            this.mi_LanguageCancel = new System.Windows.Forms.MenuItem();
            this.mi_LanguageOK = new System.Windows.Forms.MenuItem();
            this.mm_ManilaBirthday = new System.Windows.Forms.MainMenu();
            this.mi_Quit = new System.Windows.Forms.MenuItem();
            this.mi_Menu = new System.Windows.Forms.MenuItem();
            this.mi_BirthdaySearch = new System.Windows.Forms.MenuItem();
            this.mi_Refresh = new System.Windows.Forms.MenuItem();
            this.mi_Trenner1 = new System.Windows.Forms.MenuItem();
            this.mi_fromBeginning = new System.Windows.Forms.MenuItem();
            this.mi_fromToday = new System.Windows.Forms.MenuItem();
            this.mi_Trenner2 = new System.Windows.Forms.MenuItem();
            this.mi_ShowBirthdays = new System.Windows.Forms.MenuItem();
            this.mi_ShowAnniversaries = new System.Windows.Forms.MenuItem();
            this.mi_CategoryFilter = new System.Windows.Forms.MenuItem();
            this.mi_Trenner3 = new System.Windows.Forms.MenuItem();
            this.mi_CalendarEntries = new System.Windows.Forms.MenuItem();
            this.mi_Trenner4 = new System.Windows.Forms.MenuItem();
            this.mi_Settings = new System.Windows.Forms.MenuItem();
            this.mi_about = new System.Windows.Forms.MenuItem();
            this.mm_CalendarEntries = new System.Windows.Forms.MainMenu();
            this.mi_CalendarEntriesBack = new System.Windows.Forms.MenuItem();
            this.mi_CalendarEntriesMenu = new System.Windows.Forms.MenuItem();
            this.mi_CalendarEntriesSearch = new System.Windows.Forms.MenuItem();
            this.mi_CalendarEntriesCategorySearch = new System.Windows.Forms.MenuItem();
            this.mi_Trenner10 = new System.Windows.Forms.MenuItem();
            this.mi_Select = new System.Windows.Forms.MenuItem();
            this.mi_SelectNone = new System.Windows.Forms.MenuItem();
            this.mi_SelectAll = new System.Windows.Forms.MenuItem();
            this.mi_SelectAllExisting = new System.Windows.Forms.MenuItem();
            this.mi_SelectAllPicture = new System.Windows.Forms.MenuItem();
            this.mi_SelectAllAnniversaries = new System.Windows.Forms.MenuItem();
            this.mi_Trenner12 = new System.Windows.Forms.MenuItem();
            this.mi_SaveSelection = new System.Windows.Forms.MenuItem();
            this.mi_LoadSelection = new System.Windows.Forms.MenuItem();
            this.mi_Unselect = new System.Windows.Forms.MenuItem();
            this.mi_UnselectAll = new System.Windows.Forms.MenuItem();
            this.mi_UnselectAllExisting = new System.Windows.Forms.MenuItem();
            this.mi_Trenner11 = new System.Windows.Forms.MenuItem();
            this.mi_MakeEntries = new System.Windows.Forms.MenuItem();
            this.mi_MakeRecurringEntries = new System.Windows.Forms.MenuItem();
            this.mi_MakeEntriesWithAge = new System.Windows.Forms.MenuItem();
            this.mi_DeleteEntries = new System.Windows.Forms.MenuItem();
            this.mi_DeleteSelectedEntries = new System.Windows.Forms.MenuItem();
            this.mi_DeleteAllExistingEntries = new System.Windows.Forms.MenuItem();
            this.mi_DeleteAllRecurringEntries = new System.Windows.Forms.MenuItem();
            this.mi_DeleteAllNonRecurringEntries = new System.Windows.Forms.MenuItem();
            this.mm_Settings = new System.Windows.Forms.MainMenu();
            this.mi_SettingsCancel = new System.Windows.Forms.MenuItem();
            this.mi_SettingsOK = new System.Windows.Forms.MenuItem();
            this.mm_Subject = new System.Windows.Forms.MainMenu();
            this.mi_SubjectCancel = new System.Windows.Forms.MenuItem();
            this.mi_SubjectOK = new System.Windows.Forms.MenuItem();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.mm_CustomSubject = new System.Windows.Forms.MainMenu();
            this.mi_CustomSubjectCancel = new System.Windows.Forms.MenuItem();
            this.mi_CustomSubjectOK = new System.Windows.Forms.MenuItem();
            this.mm_Name = new System.Windows.Forms.MainMenu();
            this.mi_NameCancel = new System.Windows.Forms.MenuItem();
            this.mi_NameOK = new System.Windows.Forms.MenuItem();
            this.mm_Categories = new System.Windows.Forms.MainMenu();
            this.mi_CategoriesCancel = new System.Windows.Forms.MenuItem();
            this.mi_CategoriesOK = new System.Windows.Forms.MenuItem();
            this.mm_CalendarEntriesCategories = new System.Windows.Forms.MainMenu();
            this.mi_CalendarEntriesCategoriesCancel = new System.Windows.Forms.MenuItem();
            this.mi_CalendarEntriesCategoriesOK = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mm_Language
            // 
            this.mm_Language.MenuItems.Add(this.mi_LanguageCancel);
            this.mm_Language.MenuItems.Add(this.mi_LanguageOK);
            // 
            // mi_LanguageCancel
            // 
            this.mi_LanguageCancel.Text = "Cancel";
            this.mi_LanguageCancel.Click += new System.EventHandler(this.mi_LanguageCancel_Click);
            // 
            // mi_LanguageOK
            // 
            this.mi_LanguageOK.Text = "OK";
            this.mi_LanguageOK.Click += new System.EventHandler(this.mi_LanguageOK_Click);
            // 
            // mm_ManilaBirthday
            // 
            this.mm_ManilaBirthday.MenuItems.Add(this.mi_Quit);
            this.mm_ManilaBirthday.MenuItems.Add(this.mi_Menu);
            // 
            // mi_Quit
            // 
            this.mi_Quit.Text = "Quit";
            this.mi_Quit.Click += new System.EventHandler(this.mi_Quit_Click);
            // 
            // mi_Menu
            // 
            this.mi_Menu.MenuItems.Add(this.mi_BirthdaySearch);
            this.mi_Menu.MenuItems.Add(this.mi_Refresh);
            this.mi_Menu.MenuItems.Add(this.mi_Trenner1);
            this.mi_Menu.MenuItems.Add(this.mi_fromBeginning);
            this.mi_Menu.MenuItems.Add(this.mi_fromToday);
            this.mi_Menu.MenuItems.Add(this.mi_Trenner2);
            this.mi_Menu.MenuItems.Add(this.mi_ShowBirthdays);
            this.mi_Menu.MenuItems.Add(this.mi_ShowAnniversaries);
            this.mi_Menu.MenuItems.Add(this.mi_CategoryFilter);
            this.mi_Menu.MenuItems.Add(this.mi_Trenner3);
            this.mi_Menu.MenuItems.Add(this.mi_CalendarEntries);
            this.mi_Menu.MenuItems.Add(this.mi_Trenner4);
            this.mi_Menu.MenuItems.Add(this.mi_Settings);
            this.mi_Menu.MenuItems.Add(this.mi_about);
            this.mi_Menu.Text = "Menu";
            // 
            // mi_BirthdaySearch
            // 
            this.mi_BirthdaySearch.Text = "search";
            this.mi_BirthdaySearch.Click += new System.EventHandler(this.mi_Search_Click);
            // 
            // mi_Refresh
            // 
            this.mi_Refresh.Text = "refresh";
            this.mi_Refresh.Click += new System.EventHandler(this.mi_Refresh_Click);
            // 
            // mi_Trenner1
            // 
            this.mi_Trenner1.Text = "-";
            // 
            // mi_fromBeginning
            // 
            this.mi_fromBeginning.Text = "from the beginning";
            this.mi_fromBeginning.Click += new System.EventHandler(this.mi_from_Click);
            // 
            // mi_fromToday
            // 
            this.mi_fromToday.Checked = true;
            this.mi_fromToday.Text = "from Today";
            this.mi_fromToday.Click += new System.EventHandler(this.mi_from_Click);
            // 
            // mi_Trenner2
            // 
            this.mi_Trenner2.Text = "-";
            // 
            // mi_ShowBirthdays
            // 
            this.mi_ShowBirthdays.Text = "show birthdays";
            this.mi_ShowBirthdays.Click += new System.EventHandler(this.mi_ShowBirthdays_Click);
            // 
            // mi_ShowAnniversaries
            // 
            this.mi_ShowAnniversaries.Text = "show anniversaries";
            this.mi_ShowAnniversaries.Click += new System.EventHandler(this.mi_ShowAnniversaries_Click);
            // 
            // mi_CategoryFilter
            // 
            this.mi_CategoryFilter.Text = "category filter";
            this.mi_CategoryFilter.Click += new System.EventHandler(this.mi_CategoryFilter_Click);
            // 
            // mi_Trenner3
            // 
            this.mi_Trenner3.Text = "-";
            // 
            // mi_CalendarEntries
            // 
            this.mi_CalendarEntries.Text = "Calandar Entries";
            this.mi_CalendarEntries.Click += new System.EventHandler(this.mi_CalendarEntries_Click);
            // 
            // mi_Trenner4
            // 
            this.mi_Trenner4.Text = "-";
            // 
            // mi_Settings
            // 
            this.mi_Settings.Text = "Settings";
            this.mi_Settings.Click += new System.EventHandler(this.mi_Settings_Click);
            // 
            // mi_about
            // 
            this.mi_about.Text = "About";
            this.mi_about.Click += new System.EventHandler(this.mi_about_Click);
            // 
            // mm_CalendarEntries
            // 
            this.mm_CalendarEntries.MenuItems.Add(this.mi_CalendarEntriesBack);
            this.mm_CalendarEntries.MenuItems.Add(this.mi_CalendarEntriesMenu);
            // 
            // mi_CalendarEntriesBack
            // 
            this.mi_CalendarEntriesBack.Text = "Back";
            this.mi_CalendarEntriesBack.Click += new System.EventHandler(this.mi_CalendarEntriesBack_Click);
            // 
            // mi_CalendarEntriesMenu
            // 
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_CalendarEntriesSearch);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_CalendarEntriesCategorySearch);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_Trenner10);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_Select);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_Unselect);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_Trenner11);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_MakeEntries);
            this.mi_CalendarEntriesMenu.MenuItems.Add(this.mi_DeleteEntries);
            this.mi_CalendarEntriesMenu.Text = "Menu";
            // 
            // mi_CalendarEntriesSearch
            // 
            this.mi_CalendarEntriesSearch.Text = "search text";
            this.mi_CalendarEntriesSearch.Click += new System.EventHandler(this.mi_Search_Click);
            // 
            // mi_CalendarEntriesCategorySearch
            // 
            this.mi_CalendarEntriesCategorySearch.Text = "search category";
            this.mi_CalendarEntriesCategorySearch.Click += new System.EventHandler(this.mi_CalendarEntriesCategoryFilter_Click);
            // 
            // mi_Trenner10
            // 
            this.mi_Trenner10.Text = "-";
            // 
            // mi_Select
            // 
            this.mi_Select.MenuItems.Add(this.mi_SelectNone);
            this.mi_Select.MenuItems.Add(this.mi_SelectAll);
            this.mi_Select.MenuItems.Add(this.mi_SelectAllExisting);
            this.mi_Select.MenuItems.Add(this.mi_SelectAllPicture);
            this.mi_Select.MenuItems.Add(this.mi_SelectAllAnniversaries);
            this.mi_Select.MenuItems.Add(this.mi_Trenner12);
            this.mi_Select.MenuItems.Add(this.mi_SaveSelection);
            this.mi_Select.MenuItems.Add(this.mi_LoadSelection);
            this.mi_Select.Text = "select";
            // 
            // mi_SelectNone
            // 
            this.mi_SelectNone.Text = "none";
            this.mi_SelectNone.Click += new System.EventHandler(this.mi_UnselectALL_Click);
            // 
            // mi_SelectAll
            // 
            this.mi_SelectAll.Text = "all";
            this.mi_SelectAll.Click += new System.EventHandler(this.mi_SelectAll_Click);
            // 
            // mi_SelectAllExisting
            // 
            this.mi_SelectAllExisting.Text = "all existing entries";
            this.mi_SelectAllExisting.Click += new System.EventHandler(this.mi_SelectAllExisting_Click);
            // 
            // mi_SelectAllPicture
            // 
            this.mi_SelectAllPicture.Text = "all with picture";
            this.mi_SelectAllPicture.Click += new System.EventHandler(this.mi_SelectAllPicture_Click);
            // 
            // mi_SelectAllAnniversaries
            // 
            this.mi_SelectAllAnniversaries.Text = "all anniversaries";
            this.mi_SelectAllAnniversaries.Click += new System.EventHandler(this.mi_SelectAllAnniversaries_Click);
            // 
            // mi_Trenner12
            // 
            this.mi_Trenner12.Text = "-";
            // 
            // mi_SaveSelection
            // 
            this.mi_SaveSelection.Text = "save selection";
            this.mi_SaveSelection.Click += new System.EventHandler(this.mi_SaveSelection_Click);
            // 
            // mi_LoadSelection
            // 
            this.mi_LoadSelection.Text = "load selection";
            this.mi_LoadSelection.Click += new System.EventHandler(this.mi_LoadSelection_Click);
            // 
            // mi_Unselect
            // 
            this.mi_Unselect.MenuItems.Add(this.mi_UnselectAll);
            this.mi_Unselect.MenuItems.Add(this.mi_UnselectAllExisting);
            this.mi_Unselect.Text = "unselect";
            // 
            // mi_UnselectAll
            // 
            this.mi_UnselectAll.Text = "all";
            this.mi_UnselectAll.Click += new System.EventHandler(this.mi_UnselectALL_Click);
            // 
            // mi_UnselectAllExisting
            // 
            this.mi_UnselectAllExisting.Text = "all existing entries";
            this.mi_UnselectAllExisting.Click += new System.EventHandler(this.mi_UnselectAllExisting_Click);
            // 
            // mi_Trenner11
            // 
            this.mi_Trenner11.Text = "-";
            // 
            // mi_MakeEntries
            // 
            this.mi_MakeEntries.MenuItems.Add(this.mi_MakeRecurringEntries);
            this.mi_MakeEntries.MenuItems.Add(this.mi_MakeEntriesWithAge);
            this.mi_MakeEntries.Text = "make entries";
            // 
            // mi_MakeRecurringEntries
            // 
            this.mi_MakeRecurringEntries.Text = "recurring";
            this.mi_MakeRecurringEntries.Click += new System.EventHandler(this.mi_MakeRecurringEntries_Click);
            // 
            // mi_MakeEntriesWithAge
            // 
            this.mi_MakeEntriesWithAge.Text = "non recurring (with age)";
            this.mi_MakeEntriesWithAge.Click += new System.EventHandler(this.mi_MakeEntriesWithAge_Click);
            // 
            // mi_DeleteEntries
            // 
            this.mi_DeleteEntries.MenuItems.Add(this.mi_DeleteSelectedEntries);
            this.mi_DeleteEntries.MenuItems.Add(this.mi_DeleteAllExistingEntries);
            this.mi_DeleteEntries.MenuItems.Add(this.mi_DeleteAllRecurringEntries);
            this.mi_DeleteEntries.MenuItems.Add(this.mi_DeleteAllNonRecurringEntries);
            this.mi_DeleteEntries.Text = "delete entries";
            // 
            // mi_DeleteSelectedEntries
            // 
            this.mi_DeleteSelectedEntries.Text = "selected";
            this.mi_DeleteSelectedEntries.Click += new System.EventHandler(this.mi_DeleteSelectedEntries_Click);
            // 
            // mi_DeleteAllExistingEntries
            // 
            this.mi_DeleteAllExistingEntries.Text = "all existing";
            this.mi_DeleteAllExistingEntries.Click += new System.EventHandler(this.mi_DeleteAllExistingEntries_Click);
            // 
            // mi_DeleteAllRecurringEntries
            // 
            this.mi_DeleteAllRecurringEntries.Text = "all recurring";
            this.mi_DeleteAllRecurringEntries.Click += new System.EventHandler(this.mi_DeleteAllRecurringEntries_Click);
            // 
            // mi_DeleteAllNonRecurringEntries
            // 
            this.mi_DeleteAllNonRecurringEntries.Text = "all non recurring";
            this.mi_DeleteAllNonRecurringEntries.Click += new System.EventHandler(this.mi_DeleteAllNonRecurringEntries_Click);
            // 
            // mm_Settings
            // 
            this.mm_Settings.MenuItems.Add(this.mi_SettingsCancel);
            this.mm_Settings.MenuItems.Add(this.mi_SettingsOK);
            // 
            // mi_SettingsCancel
            // 
            this.mi_SettingsCancel.Text = "Cancel";
            this.mi_SettingsCancel.Click += new System.EventHandler(this.mi_SettingsCancel_Click);
            // 
            // mi_SettingsOK
            // 
            this.mi_SettingsOK.Text = "OK";
            this.mi_SettingsOK.Click += new System.EventHandler(this.mi_SettingsOK_Click);
            // 
            // mm_Subject
            // 
            this.mm_Subject.MenuItems.Add(this.mi_SubjectCancel);
            this.mm_Subject.MenuItems.Add(this.mi_SubjectOK);
            // 
            // mi_SubjectCancel
            // 
            this.mi_SubjectCancel.Text = "Cancel";
            this.mi_SubjectCancel.Click += new System.EventHandler(this.mi_SubjectCancel_Click);
            // 
            // mi_SubjectOK
            // 
            this.mi_SubjectOK.Text = "OK";
            this.mi_SubjectOK.Click += new System.EventHandler(this.mi_SubjectOK_Click);
            // 
            // mm_CustomSubject
            // 
            this.mm_CustomSubject.MenuItems.Add(this.mi_CustomSubjectCancel);
            this.mm_CustomSubject.MenuItems.Add(this.mi_CustomSubjectOK);
            // 
            // mi_CustomSubjectCancel
            // 
            this.mi_CustomSubjectCancel.Text = "Cancel";
            this.mi_CustomSubjectCancel.Click += new System.EventHandler(this.mi_CustomSubjectCancel_Click);
            // 
            // mi_CustomSubjectOK
            // 
            this.mi_CustomSubjectOK.Text = "OK";
            this.mi_CustomSubjectOK.Click += new System.EventHandler(this.mi_CustomSubjectOK_Click);
            // 
            // mm_Name
            // 
            this.mm_Name.MenuItems.Add(this.mi_NameCancel);
            this.mm_Name.MenuItems.Add(this.mi_NameOK);
            // 
            // mi_NameCancel
            // 
            this.mi_NameCancel.Text = "Cancel";
            this.mi_NameCancel.Click += new System.EventHandler(this.mi_NameCancel_Click);
            // 
            // mi_NameOK
            // 
            this.mi_NameOK.Text = "OK";
            this.mi_NameOK.Click += new System.EventHandler(this.mi_NameOK_Click);
            // 
            // mm_Categories
            // 
            this.mm_Categories.MenuItems.Add(this.mi_CategoriesCancel);
            this.mm_Categories.MenuItems.Add(this.mi_CategoriesOK);
            // 
            // mi_CategoriesCancel
            // 
            this.mi_CategoriesCancel.Text = "Cancel";
            this.mi_CategoriesCancel.Click += new System.EventHandler(this.mi_CategoriesCancel_Click);
            // 
            // mi_CategoriesOK
            // 
            this.mi_CategoriesOK.Text = "OK";
            this.mi_CategoriesOK.Click += new System.EventHandler(this.mi_CategoriesOK_Click);
            // 
            // mm_CalendarEntriesCategories
            // 
            this.mm_CalendarEntriesCategories.MenuItems.Add(this.mi_CalendarEntriesCategoriesCancel);
            this.mm_CalendarEntriesCategories.MenuItems.Add(this.mi_CalendarEntriesCategoriesOK);
            // 
            // mi_CalendarEntriesCategoriesCancel
            // 
            this.mi_CalendarEntriesCategoriesCancel.Text = "Cancel";
            this.mi_CalendarEntriesCategoriesCancel.Click += new System.EventHandler(this.mi_CalendarEntriesCategoriesCancel_Click);
            // 
            // mi_CalendarEntriesCategoriesOK
            // 
            this.mi_CalendarEntriesCategoriesOK.Text = "OK";
            this.mi_CalendarEntriesCategoriesOK.Click += new System.EventHandler(this.mi_CalendarEntriesCategoriesOK_Click);
            // 
            // frmManilaBirthday
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 588);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mm_ManilaBirthday;
            this.Name = "frmManilaBirthday";
            this.Text = "Birthdays";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
    }
}
