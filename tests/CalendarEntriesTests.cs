/*
 * Opens the calendar entries screen through the menu and checks how its check marks follow the
 * selection menus, a tap, saved selections, and the text and category searches. It then checks how
 * making and deleting entries changes the Appointments in the store copy. Checked reads the marks
 * straight from the list's items, so entries hidden by a search still count. Appointments loads
 * the store file again on each call. Boxes and queued Answers stand in for the message boxes the
 * screen raises.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MichyPrima.ManilaDotNetSDK;
using Xunit;

namespace ManilaBirthday.Tests
{
	public class CalendarEntriesTests
	{
		// The checked entries, in the list's order (from the beginning of the year); "+" marks an anniversary.
		static string Checked(App app)
		{
			// Cast throws if Items holds any item that is not a BirthdayPanelCheckBoxItem.
			return string.Join(" ", app.List.Items.Cast<BirthdayPanelCheckBoxItem>().Where(i => i.Checked).Select(i => i.BirthdayContact.FirstName + (i.BirthdayContact.Anniversary ? "+" : "")));
		}

		static App Open(Action<App> prepare = null)
		{
			App app = new App(prepare);
			app.Menu("Menu", "calendar entries ...");
			return app;
		}

		static XElement[] Appointments(App app)
		{
			return app.StoreXml.Root.Element("Appointments").Elements().ToArray();
		}

		[Fact]
		public void SelectAndUnselectMenus()
		{
			// Adds one appointment to the store copy before start, as if the program had made it
			// earlier; the test then expects Maria's entry, and only hers, to be checked as an
			// existing one.
			using ( App app = Open(a => {
				XDocument store = a.StoreXml;
				store.Root.Element("Appointments").Add(new XElement("Appointment", new XAttribute("ItemId", "a1"), new XAttribute("Categories", "ManilaBirthday"), new XAttribute("Body", "created by ManilaBirthday #100000_3_0")));
				store.Save(a.Store);
			}) ) {
				Assert.Equal("Calendar Entries", app.Header);
				Assert.Equal("Maria", Checked(app));
				Assert.Equal("[ ] Anna Berger | " + new DateTime(1985, 1, 14).ToShortDateString() + " - " + (App.Today.Year - 1985) + " Years", app.Texts[1]);
				// The header counts checked, shown and all entries: one checked, eight shown,
				// eight in all.
				Assert.Equal("#  ( 1 / 8 / 8 )", app.Texts[0]);
				app.Menu("Menu", "select", "all");
				Assert.Equal("Anna Thomas Maria Thomas+ Peter Peter+ Laura Jonas", Checked(app));
				Assert.Equal("#  ( 8 / 8 / 8 )", app.Texts[0]);
				// Only Maria is unchecked, as the one entry that already has an appointment.
				app.Menu("Menu", "unselect", "all existing entries");
				Assert.Equal("Anna Thomas Thomas+ Peter Peter+ Laura Jonas", Checked(app));
				app.Menu("Menu", "select", "none");
				Assert.Equal("", Checked(app));
				app.Menu("Menu", "select", "all with picture");
				Assert.Equal("Anna", Checked(app));
				app.Menu("Menu", "select", "all anniversaries");
				Assert.Equal("Thomas+ Peter+", Checked(app));
				app.Menu("Menu", "unselect", "all");
				Assert.Equal("", Checked(app));
				app.Menu("Menu", "select", "all existing entries");
				Assert.Equal("Maria", Checked(app));
				// The tap checks one more entry, and the header's first count goes from 1 to 2.
				app.Tap("[ ] Laura");
				Assert.Equal("Maria Laura", Checked(app));
				Assert.Equal("#  ( 2 / 8 / 8 )", app.Texts[0]);
			}
		}

		[Fact]
		public void SaveSelectionThenLoadSelection()
		{
			using ( App app = Open() ) {
				app.Menu("Menu", "select", "all anniversaries");
				app.Menu("Menu", "select", "save selection");
				Assert.Equal("Info\r\n\r\nselection saved", app.Boxes.Single());
				// App deletes this file before each start, so it holds only what this test saved;
				// loading it after select all is expected to bring back just those two.
				XElement saved = XDocument.Load(App.Beside("SavedCalendarEntries.xml")).Root.Element("SavedItems");
				Assert.Equal(new[] { "100000_2_1", "100000_4_1" }, saved.Elements().Select(e => e.Value));
				app.Menu("Menu", "select", "all");
				app.Menu("Menu", "select", "load selection");
				Assert.Equal("Thomas+ Peter+", Checked(app));
			}
		}

		[Fact]
		public void TextSearchAndCategorySearchShowOnlyMatchesAndKeepCheckMarks()
		{
			using ( App app = Open() ) {
				app.Menu("Menu", "select", "all with picture");
				app.Menu("Menu", "search text");
				// Setting Text raises the box's TextChanged, so the list filters without a menu
				// step; "ER" matches five entries regardless of case, and Anna stays checked.
				app.Form.Controls.OfType<ManilaNewTextBox>().Single().Text="ER";
				// Only the part before "|" is compared, so the test needs no dates.
				Assert.Equal(new[] { "#  ( 1 / 5 / 8 )", "[x] Anna Berger", "[ ] Thomas Keller", "[ ] Thomas Keller", "[ ] Peter Novak", "[ ] Peter Novak", "-" }, app.Texts.Select(t => t.Split('|')[0].TrimEnd()));
				ManilaButton close = app.Form.Controls.OfType<ManilaButton>().Single();
				close.PerformClick();
				// The first close click clears the search and shows all eight again: the header,
				// eight entries and the separator make 10 items; the second click removes the box.
				Assert.Equal(10, app.Texts.Count);
				close.PerformClick();
				Assert.Empty(app.Form.Controls.OfType<ManilaNewTextBox>());
				Assert.Equal("#  ( 1 / 8 / 8 )", app.Texts[0]);

				app.Menu("Menu", "search category");
				// While open, the category screen fills the list with its own items, and its
				// header count starts at 0.
				Assert.Equal(new[] { "[ ] category search active | ", "# categories (0)", "[ ] Family | ", "[ ] Business | ", "[ ] Friends | ", "[ ] no category | " }, app.Texts);
				app.Tap("[ ] Business");
				app.Tap("[ ] category search active");
				app.Menu("OK");
				// With category search on and Business ticked, four entries remain, and the
				// checked Anna still counts though she is hidden.
				Assert.Equal(new[] { "#  ( 1 / 4 / 8 )", "[ ] Thomas Keller", "[ ] Thomas Keller", "[ ] Peter Novak", "[ ] Peter Novak", "-" }, app.Texts.Select(t => t.Split('|')[0].TrimEnd()));
				app.Menu("Menu", "search text");
				app.Form.Controls.OfType<ManilaNewTextBox>().Single().Text="peter";
				// The text search applies on top of the category search: 2 shown, and Anna is
				// still counted as checked.
				Assert.Equal("#  ( 1 / 2 / 8 )", app.Texts[0]);
				app.Menu("Menu", "search category");
				app.Tap("[x] category search active");
				app.Menu("OK");
				Assert.Equal("#  ( 1 / 8 / 8 )", app.Texts[0]);
			}
		}

		[Fact]
		public void MakeEntriesRecurringAndNonRecurringWithAge()
		{
			// Both switches are set in the config file before start; the Busy and Private
			// attributes below depend on them.
			using ( App app = Open(a => { a.Config("BusyOnOff", "True"); a.Config("PrivatOnOff", "True"); }) ) {
				app.Menu("Menu", "select", "all with picture");
				app.Menu("Menu", "make entries", "recurring");
				Assert.Equal("Info\r\n\r\ngenerated entries: 1", app.Boxes.Last());
				XElement anna = Appointments(app).Single();
				Assert.Equal("Birthday: Anna Berger", (string)anna.Attribute("Subject"));
				Assert.Equal("created by ManilaBirthday #100000_1_0", (string)anna.Attribute("Body"));
				Assert.Equal(new DateTime(1985, 1, 14), (DateTime)anna.Attribute("Start"));
				Assert.Equal("900", (string)anna.Attribute("ReminderMinutesBeforeStart"));
				Assert.Equal("True", (string)anna.Attribute("ReminderSet"));
				Assert.Equal("Busy", (string)anna.Attribute("BusyStatus"));
				Assert.Equal("Private", (string)anna.Attribute("Sensitivity"));
				Assert.Equal("Yearly", (string)anna.Attribute("RecurrenceType"));
				Assert.Equal("14", (string)anna.Attribute("DayOfMonth"));
				Assert.Equal("January", (string)anna.Attribute("MonthOfYear"));

				app.Menu("Menu", "select", "all anniversaries");
				app.Menu("Menu", "make entries", "non recurring (with age)");
				Assert.Equal("Info\r\n\r\ngenerated entries: 2", app.Boxes.Last());
				XElement peter = Appointments(app).Single(e => e.Attribute("Body").Value.EndsWith("100000_4_1"));
				// A non-recurring entry falls on this year's date, and its subject carries the age
				// reached this year.
				DateTime start = new DateTime(App.Today.Year, 9, 25);
				Assert.Equal("Anniversary: Peter Novak (" + (App.Today.Year - 2010) + " Years)", (string)peter.Attribute("Subject"));
				Assert.Equal(start, (DateTime)peter.Attribute("Start"));
				// Today is midnight, so start plus nine hours is later than Today exactly when the
				// entry falls today or later this year; only then is the reminder expected to be
				// set.
				Assert.Equal((start.AddHours(9) > App.Today).ToString(), (string)peter.Attribute("ReminderSet"));
				Assert.Equal("NoRecurrence", (string)peter.Attribute("RecurrenceType"));
				// Anna is checked again, though selecting anniversaries unchecked her: after
				// entries are made, the checks are expected to follow which entries have an
				// appointment.
				Assert.Equal("Anna Thomas+ Peter+", Checked(app));

				app.Menu("Menu", "make entries", "recurring");
				// All three checked entries already have an appointment, so none is made and the
				// store keeps its 3.
				Assert.Equal("Info\r\n\r\ngenerated entries: 0", app.Boxes.Last());
				Assert.Equal(3, Appointments(app).Length);
			}
		}

		[Fact]
		public void DeleteEntriesSelectedAllExistingRecurringAndNonRecurring()
		{
			using ( App app = Open() ) {
				app.Menu("Menu", "select", "all with picture");
				app.Tap("[ ] Maria");
				app.Menu("Menu", "make entries", "recurring");
				app.Menu("Menu", "select", "all anniversaries");
				app.Menu("Menu", "make entries", "non recurring (with age)");
				// Anna and Maria as recurring plus two anniversaries as non-recurring make 4
				// appointments.
				Assert.Equal(4, Appointments(app).Length);

				app.Menu("Menu", "select", "all with picture");
				app.Answers.Enqueue("yes");
				app.Menu("Menu", "delete entries", "selected");
				// The confirmation is the second-to-last box, and the result box is the last.
				Assert.Equal("delete entries\r\n\r\ndelete selected entries?", app.Boxes[app.Boxes.Count - 2]);
				Assert.Equal("Info\r\n\r\ndeleted entries: 1", app.Boxes.Last());
				Assert.DoesNotContain(Appointments(app), e => e.Attribute("Body").Value.EndsWith("100000_1_0"));
				Assert.Equal("Maria Thomas+ Peter+", Checked(app));

				// Answering "no" deletes nothing, but a result box still reports 0.
				app.Answers.Enqueue("no");
				app.Menu("Menu", "delete entries", "all recurring");
				Assert.Equal("Info\r\n\r\ndeleted entries: 0", app.Boxes.Last());
				app.Answers.Enqueue("yes");
				app.Menu("Menu", "delete entries", "all recurring");
				Assert.Equal("Info\r\n\r\ndeleted entries: 1", app.Boxes.Last());
				// Maria's recurring appointment is gone, and the checks again follow the
				// appointments left.
				Assert.Equal("Thomas+ Peter+", Checked(app));

				app.Answers.Enqueue("yes");
				app.Menu("Menu", "delete entries", "all non recurring");
				Assert.Equal("Info\r\n\r\ndeleted entries: 2", app.Boxes.Last());
				Assert.Empty(Appointments(app));

				app.Menu("Menu", "select", "all");
				app.Menu("Menu", "make entries", "recurring");
				app.Answers.Enqueue("yes");
				app.Menu("Menu", "delete entries", "all existing");
				// Select all followed by recurring made one appointment per entry, so all existing
				// removes eight.
				Assert.Equal("Info\r\n\r\ndeleted entries: 8", app.Boxes.Last());
				Assert.Empty(Appointments(app));
				Assert.Equal("", Checked(app));
			}
		}
	}
}
