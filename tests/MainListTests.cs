/*
 * Checks the main list shown at start against what Expected computes from the store copy: the
 * order counted from today, the days remaining and the age. The other tests drive the main menu,
 * then read the list, the menu's check marks, the config file, the console output and the message
 * boxes. Menu items are found by position through app.Form.Menu.MenuItems[1].MenuItems[n], so
 * those indexes must follow the menu's order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MichyPrima.ManilaDotNetSDK;
using Xunit;

namespace ManilaBirthday.Tests
{
	public class MainListTests
	{
		static readonly DateTime Today = App.Today;

		// The store's dated entries as the list should show them: sorted by this year's date, from the first
		// one not yet past (less `past` earlier ones), with days remaining and age.
		static List<string> Expected(XDocument store, int past = 0)
		{
			// One row per contact for each kind of date it has; thisYear clamps the day to the
			// month's length, so a 29th of February falls on the 28th in a year without one.
			var entries = (from c in store.Root.Element("Contacts").Elements()
						   from kind in new[] { "Birthday", "Anniversary" }
						   where (string)c.Attribute(kind)!=null
						   let date = (DateTime)c.Attribute(kind)
						   let thisYear = new DateTime(Today.Year, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(Today.Year, date.Month)))
						   orderby thisYear
						   select new { Name = c.Attribute("FirstName").Value + " " + c.Attribute("LastName").Value, date, thisYear, kind }).ToList();
			// FindIndex gives -1 when every date this year is past, and Max then starts the list
			// at the year's first entry. Example: with entries on the 5th, 12th and 20th of this
			// month and today the 10th, first = 1; past = 3 then moves it to max(0, 1 - 3) = 0.
			int first = Math.Max(0, entries.FindIndex(e => e.thisYear >= Today));
			first=Math.Max(0, first - past);
			// Rotates the list: the entries from first on, followed by the earlier ones.
			return entries.Skip(first).Concat(entries.Take(first)).Select(e => {
				// A date already past counts toward next year's through the days left in this
				// year. Example: today is day 360 of 365 and the entry falls on day 3, giving 5 +
				// 3 = 8 days.
				int days = e.thisYear >= Today ? (e.thisYear - Today).Days : (new DateTime(Today.Year, 12, 31) - Today).Days + e.thisYear.DayOfYear;
				string remain = days==0 ? "today" : days==1 ? "in one day" : "in " + days + " days";
				// An entry already past this year shows the age it reaches next time: born in year
				// Y with Today.Year = Y + 30 gives 30 up to and on the date, and 31 after it.
				int age = Today.Year - e.date.Year + (Today > e.thisYear ? 1 : 0);
				return e.Name + "  (" + remain + ") | " + e.date.ToShortDateString() + (e.kind=="Birthday" ? " - " + age + " Years" : " - (" + age + ") Anniversary");
			}).ToList();
		}

		static List<string> Entries(App app)
		{
			// Drops the header ("#") and the "-" items, leaving only the entries.
			return app.Texts.Where(t => !t.StartsWith("#") && t!="-").ToList();
		}

		[Fact]
		public void StartUpListsUpcomingEntriesFromTodayWithAgeAndDaysRemaining()
		{
			using ( App app = new App(a => {
				XDocument store = a.StoreXml;
				// Moves Laura's birthday in the store copy to today's month and day, so she must
				// head the list with "(today)".
				store.Root.Element("Contacts").Elements().Single(c => (string)c.Attribute("FirstName")=="Laura").SetAttributeValue("Birthday", new DateTime(1996, Today.Month, Today.Day).ToString("yyyy-MM-dd"));
				store.Save(a.Store);
			}) ) {
				Assert.Equal("Manila Birthday v3.09", app.Header);
				Assert.Equal("# Birthdays & Anniversaries (8)", app.Texts[0]);
				Assert.Equal(Expected(app.StoreXml), Entries(app));
				Assert.StartsWith("Laura Weiss  (today)", Entries(app)[0]);
				// No message box is expected on a plain start.
				Assert.Empty(app.Boxes);
			}
			// With past entries shown, the list is expected to start three entries before the
			// first one not yet past.
			using ( App app = new App(a => a.Config("ShowPastEntriesOnOff", "True")) )
				Assert.Equal(Expected(app.StoreXml, 3), Entries(app));
		}

		static string Names(App app)
		{
			// The name ends where the two spaces before the remaining-days part begin.
			return string.Join(", ", Entries(app).Select(t => t.Substring(0, t.IndexOf("  "))));
		}

		[Fact]
		public void SearchByNameAndTheCloseButton()
		{
			using ( App app = new App() ) {
				app.Menu("Menu", "search");
				ManilaNewTextBox search = app.Form.Controls.OfType<ManilaNewTextBox>().Single();
				search.Text="KELLER";
				Assert.Equal("Thomas Keller, Thomas Keller", Names(app));
				ManilaButton close = app.Form.Controls.OfType<ManilaButton>().Single();
				// The first close click clears the text and shows all eight again; the second
				// removes the box and unchecks the search menu item.
				close.PerformClick();
				Assert.Equal("", search.Text);
				Assert.Equal(8, Entries(app).Count);
				close.PerformClick();
				Assert.DoesNotContain(search, app.Form.Controls.Cast<Control>());
				Assert.False(app.Form.Menu.MenuItems[1].MenuItems[0].Checked);
				Assert.Equal(Expected(app.StoreXml), Entries(app));
			}
		}

		[Fact]
		public void RefreshReadsTheStoreAgain()
		{
			using ( App app = new App() ) {
				XDocument store = app.StoreXml;
				store.Root.Element("Contacts").Add(new XElement("Contact", new XAttribute("ItemId", "1000008"), new XAttribute("FirstName", "Eva"), new XAttribute("LastName", "Roth"), new XAttribute("Categories", ""), new XAttribute("Birthday", "2000-07-07")));
				store.Save(app.Store);
				// The store file has changed on disk, but the list keeps its eight entries until
				// refresh reads the file again.
				Assert.Equal(8, Entries(app).Count);
				app.Menu("Menu", "refresh");
				Assert.Equal("# Birthdays & Anniversaries (9)", app.Texts[0]);
				Assert.Equal(Expected(store), Entries(app));
			}
		}

		[Fact]
		public void FromTheBeginningAndFromToday()
		{
			using ( App app = new App() ) {
				app.Menu("Menu", "from the beginning");
				// From the beginning, the list is in calendar order and drops the remaining days,
				// so names are cut at " |".
				Assert.Equal("Anna Berger, Thomas Keller, Maria Lopez, Thomas Keller, Peter Novak, Peter Novak, Laura Weiss, Jonas Frank", string.Join(", ", Entries(app).Select(t => t.Substring(0, t.IndexOf(" |")))));
				Assert.Equal("Anna Berger | " + new DateTime(1985, 1, 14).ToShortDateString() + " - " + (Today.Year - 1985) + " Years", Entries(app)[0]);
				Assert.True(app.Form.Menu.MenuItems[1].MenuItems[3].Checked);
				app.Menu("Menu", "from Today");
				Assert.False(app.Form.Menu.MenuItems[1].MenuItems[3].Checked);
				Assert.Equal(Expected(app.StoreXml), Entries(app));
			}
		}

		[Fact]
		public void ShowBirthdaysAndShowAnniversaries()
		{
			using ( App app = new App() ) {
				// These items toggle: hiding birthdays leaves the two anniversaries, hiding both
				// leaves only a "#  (0)" header and a "-" item, and showing birthdays again gives
				// six, as 6 + 2 = 8.
				app.Menu("Menu", "show birthdays");
				Assert.Equal("# Anniversaries (2)", app.Texts[0]);
				Assert.All(Entries(app), t => Assert.EndsWith("Anniversary", t));
				app.Menu("Menu", "show anniversaries");
				Assert.Equal(new[] { "#  (0)", "-" }, app.Texts);
				app.Menu("Menu", "show birthdays");
				Assert.Equal("# Birthdays (6)", app.Texts[0]);
				Assert.All(Entries(app), t => Assert.EndsWith("Years", t));
			}
		}

		[Fact]
		public void CategoryFilterOkSavesAndFiltersCancelChangesNothing()
		{
			using ( App app = new App() ) {
				app.Menu("Menu", "category filter ...");
				Assert.Equal(new[] { "[ ] category filter active | ", "# categories (0)", "[ ] Family | ", "[ ] Business | ", "[ ] Friends | ", "[ ] no category | " }, app.Texts);
				app.Tap("[ ] Family");
				app.Tap("[ ] no category");
				// The header counts the ticked categories.
				Assert.Equal("# categories (2)", app.Texts[1]);
				app.Tap("[ ] category filter active");
				app.Menu("OK");
				Assert.Equal("True", app.Setting("CategoryFilterActive"));
				// "no category" is stored as an empty Categories element.
				Assert.Equal(new[] { "Family", "" }, XDocument.Load(App.Beside("ManilaBirthdayConfig.xml")).Root.Element("Categories").Elements().Select(e => e.Value));
				// The names are sorted because only which entries pass the filter is checked, not
				// their order.
				Assert.Equal("Anna Berger, Laura Weiss, Thomas Keller, Thomas Keller", string.Join(", ", Entries(app).Select(t => t.Substring(0, t.IndexOf("  "))).OrderBy(n => n)));
				Assert.True(app.Form.Menu.MenuItems[1].MenuItems[8].Checked);

				string config = File.ReadAllText(App.Beside("ManilaBirthdayConfig.xml"));
				app.Menu("Menu", "category filter ...");
				app.Tap("[x] Family");
				app.Tap("[ ] Friends");
				app.Menu("Cancel");
				// Cancel leaves the config file byte for byte as it was and the list at its four
				// entries.
				Assert.Equal(config, File.ReadAllText(App.Beside("ManilaBirthdayConfig.xml")));
				Assert.Equal(4, Entries(app).Count);
			}
			using ( App app = new App(a => a.Config("CategoryFilterActive", "True")) )
				Assert.Empty(Entries(app));
		}

		[Fact]
		public void TapOnAnEntryOpensThatContact()
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// A tap on an entry is expected to write the contact to the console; Console.Out is
			// captured here and restored in finally, so later tests write to the real console.
			Console.SetOut(output);
			try {
				using ( App app = new App() ) {
					app.Tap("Anna Berger");
					// Polls for up to 100 × 20 ms, about two seconds, since the output may arrive
					// after the tap returns.
					for ( int i = 0; i < 100 && output.ToString()=="" ; i++ )
						Thread.Sleep(20);
					Assert.Equal("Contact: Anna Berger; birthday: " + new DateTime(1985, 1, 14).ToShortDateString() + "; categories: Family", output.ToString().Trim());
				}
			}
			finally {
				Console.SetOut(console);
			}
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			using ( App app = new App() ) {
				app.Menu("Menu", "About");
				Assert.Equal("Manila Birthday v3.09\r\n\r\nprogrammed by\r\n (c)2010 Max Beispiel\r\n\r\n(ManilaDotNetSDK by MichyPrima)", app.Boxes.Single());
			}
		}

		[Fact]
		public void QuitSavesTheMenuSettings()
		{
			using ( App app = new App() ) {
				app.Menu("Menu", "from the beginning");
				app.Menu("Menu", "show anniversaries");
				app.Menu("Quit");
				// Quit is expected to write the menu state to the config: from the beginning on,
				// birthdays still shown, anniversaries off and the language unchanged.
				Assert.Equal(new[] { "True", "True", "False", "English" }, new[] { "fromBeginning", "showBirthdays", "showAnniversaries", "Language" }.Select(app.Setting));
				Assert.True(app.Form.IsDisposed);
			}
		}

		[Fact]
		public void TapOnTheHeaderSwitchesFullScreen()
		{
			// No window manager runs under Xvfb to maximize a shown window: a form not yet shown keeps the state it is given.
			using ( App app = new App(show: false) ) {
				// OnClick is protected, so reflection raises the header's Click as a tap would.
				MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
				ManilaHeader header = app.Form.Controls.OfType<ManilaHeader>().Single();
				Assert.Equal(FormWindowState.Normal, app.Form.WindowState);
				onClick.Invoke(header, new object[] { EventArgs.Empty });
				Assert.Equal(FormWindowState.Maximized, app.Form.WindowState);
				onClick.Invoke(header, new object[] { EventArgs.Empty });
				Assert.Equal(FormWindowState.Normal, app.Form.WindowState);
			}
		}

		[Fact]
		public void AMissingWordIsAddedInEnglishAndABoxSaysSo()
		{
			using ( App app = new App(a => {
				XDocument language = XDocument.Load(App.Beside("ManilaBirthdayLanguage.xml"));
				// Removes the English miabout word before start.
				language.Root.Element("English").Element("miabout").Remove();
				language.Save(App.Beside("ManilaBirthdayLanguage.xml"));
			}) ) {
				// The box comes up while the form is being built, and the App timer, started
				// first, answers it.
				Assert.Equal("missing translation\r\nkeyword: miabout\r\nplease translate and send me\r\nhttp://birthday-forum.example/showthread.php?t=1", app.Boxes.Single());
				// The missing word is expected to be written back to the language file in English
				// and used for the menu item.
				Assert.Equal("About", (string)XDocument.Load(App.Beside("ManilaBirthdayLanguage.xml")).Root.Element("English").Element("miabout"));
				Assert.Equal("About", app.Form.Menu.MenuItems[1].MenuItems[13].Text);
			}
		}
	}
}
