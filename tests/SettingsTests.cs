/*
 * Drives the settings screen as a user would and checks what is saved. Open builds the app,
 * optionally editing its files first, and opens "settings ..." from the menu. Each test then taps
 * list entries and menu items, reads values back through app.Setting, and reads the rendered list
 * through app.Texts. The tests pin three behaviours: OK writes the settings, Cancel leaves the
 * config file unchanged, and nested lists (language, name, subject, custom pattern) need their own
 * OK before the outer OK saves.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MichyPrima.ManilaDotNetSDK;
using Xunit;

namespace ManilaBirthday.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// These are the config keys of the on/off switches. Their count must match the number of
		/// ManilaPanelOnOffItem entries shown, but their order does not have to match the screen.
		/// </summary>
		static readonly string[] Switches = { "MaximizedOnOff", "ShowVersionOnTitelOnOff", "ShowRemainingDaysOnOff", "RemainingDaysBeforeNameOnOff", "ShowAgeOnOff", "ShowAnniversaryCountOnOff", "ShowPastEntriesOnOff", "ShowAge2OnOff", "PrivatOnOff", "BusyOnOff", "ReminderRepeatOnOff", "ReminderLEDOnOff", "ReminderVibrateOnOff", "ReminderOnOff" };

		/// <summary>
		/// prepare is passed straight to App, so a test can rewrite files such as the language XML
		/// before the app reads them.
		/// </summary>
		static App Open(Action<App> prepare = null)
		{
			App app = new App(prepare);
			app.Menu("Menu", "settings ...");
			return app;
		}

		[Fact]
		public void OkSavesEverySwitchCancelKeepsTheOldSettings()
		{
			using ( App app = Open() ) {
				// The values are compared as strings later and parsed with bool.Parse, so each
				// must read "True" or "False".
				string[] before = Switches.Select(app.Setting).ToArray();
				ManilaPanelOnOffItem[] switches = app.Shown.OfType<ManilaPanelOnOffItem>().ToArray();
				Assert.Equal(Switches.Length, switches.Length);
				// "active" is toggled last. Each tap lands 2 pixels from the right edge and 2 from
				// the top of its item.
				foreach ( ManilaPanelOnOffItem item in switches.Where(s => s.MainText!="active").Concat(switches.Where(s => s.MainText=="active")) )
					item.OnMouseUp(item.Bounds.Width - 2, 2, true);
				// After all the toggles, the vibrate switch is expected to be disabled.
				Assert.False(switches.Single(s => s.MainText=="vibrate").Enabled);
				app.Menu("OK");
				// OK must have written every switch as the inverse of its earlier value.
				Assert.Equal(before.Select(b => (!bool.Parse(b)).ToString()), Switches.Select(app.Setting));
				Assert.Equal("Manila Birthday", app.Header);
				// The flipped switches must already show in the main list: none of the eight
				// entries after the first mentions "Years".
				Assert.All(app.Texts.Skip(1).Take(8), t => Assert.DoesNotContain("Years", t));

				string config = System.IO.File.ReadAllText(App.Beside("ManilaBirthdayConfig.xml"));
				app.Menu("Menu", "settings ...");
				app.Tap("titel:", true);
				app.Menu("Cancel");
				// Cancel must leave the config file identical, byte for byte.
				Assert.Equal(config, System.IO.File.ReadAllText(App.Beside("ManilaBirthdayConfig.xml")));
				app.Menu("Menu", "settings ...");
				// Reopening shows the value saved earlier by OK, not the tap made before Cancel.
				Assert.Contains("titel: Off", app.Texts);
			}
		}

		[Fact]
		public void LanguageChoice()
		{
			using ( App app = Open(a => {
				XDocument language = XDocument.Load(App.Beside("ManilaBirthdayLanguage.xml"));
				language.Root.Element("Languages").Add(new XElement("Deutsch", new XElement("NAME", "Deutsch"), new XElement("name", "German"), new XElement("CREATOR", "Max")));
				// The new section copies the English one, so every key exists, and only the two
				// keys changed below differ.
				XElement deutsch = new XElement(language.Root.Element("English"));
				deutsch.Name="Deutsch";
				deutsch.Element("miQuit").Value="Beenden";
				deutsch.Element("Birthdays").Value="Geburtstage";
				language.Root.Add(deutsch);
				language.Save(App.Beside("ManilaBirthdayLanguage.xml"));
			}) ) {
				Assert.StartsWith("Language:  [English]", app.Texts[1]);
				app.Tap("Language:", true);
				Assert.Equal(new[] { "[x] English | translated by <Manila Birthday>", "[ ] Deutsch (German) | translated by <Max>" }, app.Texts);
				app.Tap("[ ] Deutsch");
				Assert.Equal(new[] { "[ ] English | translated by <Manila Birthday>", "[x] Deutsch (German) | translated by <Max>" }, app.Texts);
				app.Menu("OK");
				Assert.StartsWith("Language:  [Deutsch]", app.Texts[1]);
				// The language OK only updates the settings list; Cancel then discards the choice,
				// so the menu still reads "Quit".
				app.Menu("Cancel");
				Assert.Equal("Quit", app.Form.Menu.MenuItems[0].Text);

				app.Menu("Menu", "settings ...");
				app.Tap("Language:", true);
				app.Tap("[ ] Deutsch");
				// The first OK closes the language list and the second saves the settings.
				app.Menu("OK");
				app.Menu("OK");
				Assert.Equal("Deutsch", app.Setting("Language"));
				Assert.Equal("Beenden", app.Form.Menu.MenuItems[0].Text);
				// "Anniversaries" stays English because only "Birthdays" was translated in the
				// copied section.
				Assert.Equal("# Geburtstage & Anniversaries (8)", app.Texts[0]);
				Assert.Empty(app.Boxes);
			}
		}

		[Fact]
		public void NameFormat()
		{
			using ( App app = Open() ) {
				Assert.Contains("Name: Firstname Lastname [select]", app.Texts);
				app.Tap("Name:", true);
				Assert.Equal(new[] { "[x] 1. Name: | Firstname Lastname", "[ ] 2. Name: | Lastname, Firstname", "[ ] 3. Name: | Field: ''save as''" }, app.Texts);
				app.Tap("[ ] 3. Name:");
				Assert.Equal(new[] { "[ ] 1. Name: | Firstname Lastname", "[ ] 2. Name: | Lastname, Firstname", "[x] 3. Name: | Field: ''save as''" }, app.Texts);
				app.Menu("OK");
				app.Menu("OK");
				// The third name option is stored as "cb3" with the pattern "%fsa", and the list
				// then shows the "save as" field, e.g. "Berger, Anna".
				Assert.Equal(new[] { "cb3", "%fsa" }, new[] { "NameCheckBox", "NamePattern" }.Select(app.Setting));
				Assert.Contains(app.Texts, t => t.StartsWith("Berger, Anna  ("));
			}
		}

		[Fact]
		public void SubjectFormatAndCustomSubject()
		{
			using ( App app = Open() ) {
				app.Tap("Subject:", true);
				app.Tap("[ ] 2. Subject:");
				app.Menu("OK");
				Assert.Contains("Subject: Birthday: Lastname, Firstname [select]", app.Texts);
				app.Tap("Subject:", true);
				app.Tap("[ ] 7. Custom Subject:");
				// Choosing the custom subject adds a define entry at the end of the list.
				Assert.Equal("  [define custom subject]", app.Texts.Last());
				app.Tap("  [define custom subject]", true);
				// While the pattern text box is open, the list is hidden; the OK below closes the
				// box and shows the list again.
				Assert.False(app.List.Visible);
				ManilaNewTextBox pattern = app.Form.Controls.OfType<ManilaNewTextBox>().Single();
				Assert.Equal("%b: %fn %ln", pattern.Text);
				pattern.Text="%fn %ln (%a), %y";
				app.Menu("OK");
				Assert.True(app.List.Visible);
				app.Menu("OK");
				Assert.Contains("Subject: Custom [select]", app.Texts);
				app.Menu("OK");
				Assert.Equal(new[] { "cb7", "%fn %ln (%a), %y" }, new[] { "SubjectCheckBox", "SubjectPattern" }.Select(app.Setting));

				app.Menu("Menu", "calendar entries ...");
				app.Menu("Menu", "select", "all with picture");
				app.Menu("Menu", "make entries", "non recurring (with age)");
				// Worked example: the pattern "%fn %ln (%a), %y" for the contact born in 1985
				// gives "Anna Berger (" + (this year - 1985) + "), 1985".
				Assert.Equal("Anna Berger (" + (App.Today.Year - 1985) + "), 1985", app.StoreXml.Root.Element("Appointments").Elements().Single().Attribute("Subject").Value);
			}
		}

		[Fact]
		public void ReminderDialogSavesOnOkNotOnCancel()
		{
			using ( App app = Open() ) {
				string shown = null;
				// OnDialog is given the reminder dialog when "active" is tapped. It records what
				// the dialog shows and then edits it.
				app.OnDialog=dialog => {
					frmReminderSettings reminder = (frmReminderSettings)dialog;
					shown=reminder.dtp_Time.Value.ToString("HH:mm") + " " + reminder.mcb_ThisDay.Checked + " " + reminder.mcb_DaysBefore.Checked + " " + reminder.ud_DaysBefore.Value;
					reminder.dtp_Time.Value=new DateTime(2001, 1, 1, 7, 30, 0);
					reminder.mcb_ThisDay.Checked=true;
					// The second menu item closes the dialog so the edits are saved; the first,
					// used below, closes it without saving.
					reminder.Menu.MenuItems[1].PerformClick();
				};
				app.Tap("active");
				Assert.Equal("09:00 False True 1", shown);
				Assert.Equal(new[] { "07:30", "True", "1" }, new[] { "ReminderTime", "ReminderThisDay", "ReminderDaysBefore" }.Select(app.Setting));

				app.OnDialog=dialog => {
					frmReminderSettings reminder = (frmReminderSettings)dialog;
					shown=reminder.dtp_Time.Value.ToString("HH:mm") + " " + reminder.mcb_ThisDay.Checked + " " + reminder.mcb_DaysBefore.Checked;
					reminder.mcb_DaysBefore.Checked=true;
					reminder.ud_DaysBefore.Value=3;
					reminder.Menu.MenuItems[0].PerformClick();
				};
				app.Tap("active");
				Assert.Equal("07:30 True False", shown);
				// After the first menu item, the stored values are unchanged: DaysBefore stays 1,
				// not the 3 entered.
				Assert.Equal(new[] { "07:30", "True", "1" }, new[] { "ReminderTime", "ReminderThisDay", "ReminderDaysBefore" }.Select(app.Setting));
			}
		}
	}
}
