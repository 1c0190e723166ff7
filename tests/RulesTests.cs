/*
 * Checks the dates the app derives from contact birthdays and the order its comparers give. Each
 * App-based test seeds the store with two contacts through Start, then reads either the rendered
 * list texts or the BirthdayContact objects behind the list items. The comparer test also builds
 * its own settings from a fresh config file, separate from the app.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VAkos;
using Xunit;

namespace ManilaBirthday.Tests
{
	public class RulesTests
	{
		/// <summary>
		/// Expected values are computed from App.Today rather than the system clock, so they follow
		/// the same date the app uses.
		/// </summary>
		static readonly DateTime Today = App.Today;

		// A store with two contacts: born on 1 January and on 29 February 1980.
		static App Start()
		{
			return new App(a => {
				XDocument store = a.StoreXml;
				// ReplaceNodes drops every existing contact, so the list holds exactly these two
				// and lookups by first name are unambiguous.
				store.Root.Element("Contacts").ReplaceNodes(
					new XElement("Contact", new XAttribute("ItemId", "2000001"), new XAttribute("FirstName", "New"), new XAttribute("LastName", "Year"), new XAttribute("Categories", ""), new XAttribute("Birthday", "1980-01-01")),
					new XElement("Contact", new XAttribute("ItemId", "2000002"), new XAttribute("FirstName", "Leap"), new XAttribute("LastName", "Day"), new XAttribute("Categories", ""), new XAttribute("Birthday", "1980-02-29")));
				store.Save(a.Store);
			});
		}

		static birthdayContact Contact(App app, string firstName)
		{
			// Single throws if no list item, or more than one, has that first name.
			return app.List.Items.Cast<BirthdayPanelItem>().Single(i => i.BirthdayContact.FirstName==firstName).BirthdayContact;
		}

		[Fact]
		public void AgeAndDaysRemainingFromTodayAcrossTheYearsEndAndFromTheBeginning()
		{
			using ( App app = Start() ) {
				string newYear = app.Texts.Single(t => t.StartsWith("New Year"));
				// This counts the days to the next 1 January. On 30 December it is 1 + 1 = 2,
				// giving "in 2 days"; on 31 December it is 1, giving "in one day". The age shown
				// is then one more than this year's difference.
				int days = (new DateTime(Today.Year, 12, 31) - Today).Days + 1;
				// On 1 January the birthday is today, so no days remain and the age is this year's
				// difference.
				if ( Today.DayOfYear==1 )
					Assert.Equal("New Year  (today) | " + new DateTime(1980, 1, 1).ToShortDateString() + " - " + (Today.Year - 1980) + " Years", newYear);
				else
					Assert.Equal("New Year  (" + (days==1 ? "in one day" : "in " + days + " days") + ") | " + new DateTime(1980, 1, 1).ToShortDateString() + " - " + (Today.Year - 1980 + 1) + " Years", newYear);
				// After "from the beginning", the entry drops the remaining-days part and shows
				// the age reached this year.
				app.Menu("Menu", "from the beginning");
				Assert.Equal("New Year | " + new DateTime(1980, 1, 1).ToShortDateString() + " - " + (Today.Year - 1980) + " Years", app.Texts[1]);
			}
		}

		[Fact]
		public void TwentyNinthOfFebruaryFallsOnTheTwentyEighthInAYearWithoutIt()
		{
			// In a year without 29 February, the birthday is expected on the 28th.
			using ( App app = Start() )
				Assert.Equal(new DateTime(Today.Year, 2, DateTime.IsLeapYear(Today.Year) ? 29 : 28), Contact(app, "Leap").BirthdayThisYear);
		}

		[Fact]
		public void ComparersOrderByThisYearsDateAndByNameWithNullsFirst()
		{
			using ( App app = Start() ) {
				IComparer byDate = new BirthdayContactComparer();
				birthdayContact newYear = Contact(app, "New"), leap = Contact(app, "Leap");
				// Null ranks before any contact, and two nulls compare equal.
				Assert.Equal(new[] { 0, -1, 1 }, new[] { byDate.Compare(null, null), byDate.Compare(null, leap), byDate.Compare(leap, null) });
				// By this year's date, 1 January comes before 28 or 29 February, in both
				// directions.
				Assert.True(byDate.Compare(newYear, leap) < 0);
				Assert.True(byDate.Compare(leap, newYear) > 0);
			}
			string file = Path.GetTempFileName();
			// Only the temporary name is kept, so Xmlconfig starts without an existing file.
			File.Delete(file);
			ConfigSetting settings = new Xmlconfig(file, false).Settings;
			// "b" is fetched before "a", so the a, b order asserted below has to come from the
			// sort.
			ConfigSetting b = settings["b"], a = settings["a"];
			IComparer byName = new LanguageComparer();
			Assert.Equal(new[] { 0, -1, 1 }, new[] { byName.Compare(null, null), byName.Compare(null, a), byName.Compare(a, null) });
			ArrayList words = new ArrayList(settings.Children());
			words.Sort(byName);
			Assert.Equal(new[] { "a", "b" }, words.Cast<ConfigSetting>().Select(s => s.Name));
		}
	}
}
