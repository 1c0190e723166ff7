// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's Outlook store (contacts, calendar, SMS).
// The store is one XML file: the path in POCKETOUTLOOK_STORE, else PocketOutlook.xml beside the program.
// Contacts and appointments are elements whose attributes hold their fields; dates are written yyyy-MM-ddTHH:mm:ss.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.WindowsMobile.PocketOutlook
{
	/// <summary>
	/// Emulates the phone's Outlook store on the desktop by reading and writing one XML document
	/// through the Store class. Every enumeration, Count, Update and Delete loads the file again,
	/// so folders and collections hold no data of their own, only an optional query string that
	/// they pass on to Store.Items. Contacts, appointments and recurrences each wrap one element
	/// and read or set its attributes through Store.Get and Store.Set, where a missing attribute
	/// gives the type's default value, such as DateTime.MinValue for a contact with no birthday.
	/// Setters change only that element; Update imports a copy into a freshly loaded document and
	/// saves it, so later changes need another Update.
	/// </summary>
	public enum BusyStatus { Free, Busy }

	public enum Sensitivity { Normal, Private }

	public enum RecurrenceType { NoRecurrence, Yearly }

	public enum Month { January=1, February, March, April, May, June, July, August, September, October, November, December }

	static class Store
	{
		static readonly Regex query = new Regex(@"^\[(\w+)\]\s*(>=|=)\s*(.+)$");

		static string FileName
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE");
				return String.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PocketOutlook.xml") : file;
			}
		}

		internal static XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(FileName);
			return doc;
		}

		internal static void Save(XmlDocument doc)
		{
			doc.Save(FileName);
		}

		internal static XmlElement Find(XmlDocument doc, string folder, string id)
		{
			foreach ( XmlElement e in doc.DocumentElement[folder].ChildNodes ) {
				if ( e.GetAttribute("ItemId")==id )
					return e;
			}
			return null;
		}

		// The items of a folder that match a query of the forms "[Birthday] >= <short date>" (an item without
		// that date does not match) and "[Categories] = "<category>"" (one of its comma separated categories).
		internal static ArrayList Items(string folder, string restriction)
		{
			ArrayList items = new ArrayList();
			foreach ( XmlElement e in Load().DocumentElement[folder].ChildNodes ) {
				if ( restriction==null || Matches(e, restriction) )
					items.Add(e);
			}
			return items;
		}

		static bool Matches(XmlElement e, string restriction)
		{
			Match m = query.Match(restriction.Trim());
			if ( !m.Success )
				throw new ArgumentException("query not understood: " + restriction);
			string field = e.GetAttribute(m.Groups[1].Value);
			string value = m.Groups[3].Value.Trim();
			if ( m.Groups[2].Value=="=" )
				return Array.Exists(field.Split(','), c => c.Trim()==value.Trim('"'));
			return field!="" && DateTime.Parse(field, CultureInfo.InvariantCulture) >= DateTime.Parse(value, CultureInfo.CurrentCulture);
		}

		internal static T Get<T>(XmlElement e, string name)
		{
			string s = e.GetAttribute(name);
			if ( s=="" )
				return default(T);
			if ( typeof(T).IsEnum )
				return (T)Enum.Parse(typeof(T), s);
			return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
		}

		internal static void Set(XmlElement e, string name, object value)
		{
			e.SetAttribute(name, value is DateTime ? ((DateTime)value).ToString("s") : Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}

	public class ItemId
	{
		string id;

		internal ItemId(string id)
		{
			this.id=id;
		}

		public override string ToString()
		{
			return id;
		}
	}

	public class OutlookSession
	{
		public ContactFolder Contacts
		{
			get { return new ContactFolder(); }
		}

		public AppointmentFolder Appointments
		{
			get { return new AppointmentFolder(); }
		}

		public SmsAccount SmsAccount
		{
			get { return new SmsAccount(); }
		}
	}

	public class ContactFolder
	{
		public ContactCollection Items
		{
			get { return new ContactCollection(null); }
		}
	}

	public class AppointmentFolder
	{
		public AppointmentCollection Items
		{
			get { return new AppointmentCollection(null); }
		}
	}

	public class ContactCollection : IEnumerable
	{
		string restriction;

		internal ContactCollection(string restriction)
		{
			this.restriction=restriction;
		}

		public ContactCollection Restrict(string restriction)
		{
			return new ContactCollection(restriction);
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList contacts = new ArrayList();
			foreach ( XmlElement e in Store.Items("Contacts", restriction) )
				contacts.Add(new Contact(e));
			return contacts.GetEnumerator();
		}
	}

	// Reads the store each time it is walked or counted, so it shows what was added or deleted since.
	public class AppointmentCollection : IEnumerable
	{
		string restriction;

		internal AppointmentCollection(string restriction)
		{
			this.restriction=restriction;
		}

		public AppointmentCollection Restrict(string restriction)
		{
			return new AppointmentCollection(restriction);
		}

		public int Count
		{
			get { return Store.Items("Appointments", restriction).Count; }
		}

		public Appointment AddNew()
		{
			return new Appointment(new XmlDocument().CreateElement("Appointment"));
		}

		public void Clear()
		{
			foreach ( Appointment a in this )
				a.Delete();
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList appointments = new ArrayList();
			foreach ( XmlElement e in Store.Items("Appointments", restriction) )
				appointments.Add(new Appointment(e));
			return appointments.GetEnumerator();
		}
	}

	public class Contact
	{
		XmlElement e;

		public Contact()
		{
			e=new XmlDocument().CreateElement("Contact");
		}

		public Contact(ItemId id)
		{
			e=Store.Find(Store.Load(), "Contacts", id.ToString());
		}

		internal Contact(XmlElement e)
		{
			this.e=e;
		}

		public ItemId ItemId
		{
			get { return new ItemId(e.GetAttribute("ItemId")); }
		}

		public string FirstName
		{
			get { return e.GetAttribute("FirstName"); }
		}

		public string LastName
		{
			get { return e.GetAttribute("LastName"); }
		}

		public string FileAs
		{
			get { return e.GetAttribute("FileAs"); }
		}

		public string Categories
		{
			get { return e.GetAttribute("Categories"); }
		}

		public string MobileTelephoneNumber
		{
			get { return e.GetAttribute("MobileTelephoneNumber"); }
		}

		public DateTime Birthday
		{
			get { return Store.Get<DateTime>(e, "Birthday"); }
		}

		public DateTime Anniversary
		{
			get { return Store.Get<DateTime>(e, "Anniversary"); }
		}

		// The picture is kept in the store as base64 PNG or JPEG.
		public Image Picture
		{
			get
			{
				string picture = e.GetAttribute("Picture");
				return picture=="" ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(picture)));
			}
		}

		// On the phone this opens the contact card; here the card is printed.
		public void ShowDialog()
		{
			Console.WriteLine("Contact: " + FirstName + " " + LastName + "; birthday: " + (Birthday==default(DateTime) ? "" : Birthday.ToShortDateString()) + "; categories: " + Categories);
		}
	}

	public class Appointment
	{
		XmlElement e;

		internal Appointment(XmlElement e)
		{
			this.e=e;
		}

		public string Subject
		{
			get { return e.GetAttribute("Subject"); }
			set { Store.Set(e, "Subject", value); }
		}

		public string Body
		{
			get { return e.GetAttribute("Body"); }
			set { Store.Set(e, "Body", value); }
		}

		public string Categories
		{
			get { return e.GetAttribute("Categories"); }
			set { Store.Set(e, "Categories", value); }
		}

		public DateTime Start
		{
			get { return Store.Get<DateTime>(e, "Start"); }
			set { Store.Set(e, "Start", value); }
		}

		public DateTime End
		{
			get { return Store.Get<DateTime>(e, "End"); }
			set { Store.Set(e, "End", value); }
		}

		public bool AllDayEvent
		{
			get { return Store.Get<bool>(e, "AllDayEvent"); }
			set { Store.Set(e, "AllDayEvent", value); }
		}

		public int ReminderMinutesBeforeStart
		{
			get { return Store.Get<int>(e, "ReminderMinutesBeforeStart"); }
			set { Store.Set(e, "ReminderMinutesBeforeStart", value); }
		}

		public bool ReminderSet
		{
			get { return Store.Get<bool>(e, "ReminderSet"); }
			set { Store.Set(e, "ReminderSet", value); }
		}

		public bool ReminderDialog
		{
			get { return Store.Get<bool>(e, "ReminderDialog"); }
			set { Store.Set(e, "ReminderDialog", value); }
		}

		public bool ReminderLed
		{
			get { return Store.Get<bool>(e, "ReminderLed"); }
			set { Store.Set(e, "ReminderLed", value); }
		}

		public bool ReminderRepeat
		{
			get { return Store.Get<bool>(e, "ReminderRepeat"); }
			set { Store.Set(e, "ReminderRepeat", value); }
		}

		public bool ReminderVibrate
		{
			get { return Store.Get<bool>(e, "ReminderVibrate"); }
			set { Store.Set(e, "ReminderVibrate", value); }
		}

		public BusyStatus BusyStatus
		{
			get { return Store.Get<BusyStatus>(e, "BusyStatus"); }
			set { Store.Set(e, "BusyStatus", value); }
		}

		public Sensitivity Sensitivity
		{
			get { return Store.Get<Sensitivity>(e, "Sensitivity"); }
			set { Store.Set(e, "Sensitivity", value); }
		}

		public AppointmentRecurrence RecurrencePattern
		{
			get { return new AppointmentRecurrence(e); }
		}

		public bool IsRecurring
		{
			get { return RecurrencePattern.RecurrenceType!=RecurrenceType.NoRecurrence; }
		}

		// Saves the appointment into the store: a new one gets an ItemId and is appended.
		public void Update()
		{
			XmlDocument doc = Store.Load();
			XmlElement folder = doc.DocumentElement["Appointments"];
			if ( e.GetAttribute("ItemId")=="" )
				e.SetAttribute("ItemId", Guid.NewGuid().ToString("N"));
			XmlElement stored = Store.Find(doc, "Appointments", e.GetAttribute("ItemId"));
			XmlNode copy = doc.ImportNode(e, true);
			if ( stored==null )
				folder.AppendChild(copy);
			else
				folder.ReplaceChild(copy, stored);
			Store.Save(doc);
		}

		public void Delete()
		{
			XmlDocument doc = Store.Load();
			XmlElement stored = Store.Find(doc, "Appointments", e.GetAttribute("ItemId"));
			if ( stored!=null ) {
				stored.ParentNode.RemoveChild(stored);
				Store.Save(doc);
			}
		}
	}

	// The recurrence is kept in the appointment's own element.
	public class AppointmentRecurrence
	{
		XmlElement e;

		internal AppointmentRecurrence(XmlElement e)
		{
			this.e=e;
		}

		public DateTime PatternStartDate
		{
			get { return Store.Get<DateTime>(e, "PatternStartDate"); }
			set { Store.Set(e, "PatternStartDate", value); }
		}

		public bool NoEndDate
		{
			get { return Store.Get<bool>(e, "NoEndDate"); }
			set { Store.Set(e, "NoEndDate", value); }
		}

		public RecurrenceType RecurrenceType
		{
			get { return Store.Get<RecurrenceType>(e, "RecurrenceType"); }
			set { Store.Set(e, "RecurrenceType", value); }
		}

		public int DayOfMonth
		{
			get { return Store.Get<int>(e, "DayOfMonth"); }
			set { Store.Set(e, "DayOfMonth", value); }
		}

		public Month MonthOfYear
		{
			get { return Store.Get<Month>(e, "MonthOfYear"); }
			set { Store.Set(e, "MonthOfYear", value); }
		}
	}

	// SMS: the phone's radio is not there, so a message sent is printed.
	public class Recipient
	{
		internal string Address;

		public Recipient(string address)
		{
			Address=address;
		}
	}

	public class SmsMessage
	{
		public ArrayList To = new ArrayList();
		public string Body;

		public void Send()
		{
			foreach ( Recipient r in To )
				Console.WriteLine("SMS to " + r.Address + ": " + Body);
		}
	}

	public class SmsAccount
	{
		public void Send(SmsMessage message)
		{
			message.Send();
		}
	}
}
