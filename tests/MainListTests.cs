using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
			var entries = (from c in store.Root.Element("Contacts").Elements()
						   from kind in new[] { "Birthday", "Anniversary" }
						   where (string)c.Attribute(kind)!=null
						   let date = (DateTime)c.Attribute(kind)
						   let thisYear = new DateTime(Today.Year, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(Today.Year, date.Month)))
						   orderby thisYear
						   select new { Name = c.Attribute("FirstName").Value + " " + c.Attribute("LastName").Value, date, thisYear, kind }).ToList();
			int first = Math.Max(0, entries.FindIndex(e => e.thisYear >= Today));
			first=Math.Max(0, first - past);
			return entries.Skip(first).Concat(entries.Take(first)).Select(e => {
				int days = e.thisYear >= Today ? (e.thisYear - Today).Days : (new DateTime(Today.Year, 12, 31) - Today).Days + e.thisYear.DayOfYear;
				string remain = days==0 ? "today" : days==1 ? "in one day" : "in " + days + " days";
				int age = Today.Year - e.date.Year + (Today > e.thisYear ? 1 : 0);
				return e.Name + "  (" + remain + ") | " + e.date.ToShortDateString() + (e.kind=="Birthday" ? " - " + age + " Years" : " - (" + age + ") Anniversary");
			}).ToList();
		}

		static List<string> Entries(App app)
		{
			return app.Texts.Where(t => !t.StartsWith("#") && t!="-").ToList();
		}

		[Fact]
		public void StartUpListsUpcomingEntriesFromTodayWithAgeAndDaysRemaining()
		{
			using ( App app = new App(a => {
				XDocument store = a.StoreXml;
				store.Root.Element("Contacts").Elements().Single(c => (string)c.Attribute("FirstName")=="Laura").SetAttributeValue("Birthday", new DateTime(1995, Today.Month, Today.Day).ToString("yyyy-MM-dd"));
				store.Save(a.Store);
			}) ) {
				Assert.Equal("Manila Birthday v3.09", app.Header);
				Assert.Equal("# Birthdays & Anniversaries (8)", app.Texts[0]);
				Assert.Equal(Expected(app.StoreXml), Entries(app));
				Assert.StartsWith("Laura Weiss  (today)", Entries(app)[0]);
				Assert.Empty(app.Boxes);
			}
			using ( App app = new App(a => a.Config("ShowPastEntriesOnOff", "True")) )
				Assert.Equal(Expected(app.StoreXml, 3), Entries(app));
		}
	}
}
