/*
 * Each instance copies the fresh settings files beside the test binary, gives itself a private
 * copy of the sample store in the temp folder and sets POCKETOUTLOOK_STORE to that copy before the
 * form is built. A WinForms timer, started ahead of the form, ticks every 50 ms and answers modal
 * dialogs. That includes dialogs shown while the form is still being built, because a modal loop
 * keeps dispatching timer ticks. Menu, Tap and the Shown, Texts and Header views let a test act
 * and read back, while Boxes and Answers pair each message box with its reply. Dispose stops the
 * timer before it disposes the form, then deletes the store copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using MichyPrima.ManilaDotNetSDK;
using IKListItem = MichyPrima.ManilaDotNetSDK.KListControl.IKListItem;

namespace ManilaBirthday.Tests
{
	// Starts the program as Program.Main does, on fresh copies of its settings files and of the sample store,
	// drives it through its menus and list items, and answers the modal dialogs it opens.
	public sealed class App : IDisposable
	{
		/// <summary>
		/// Config, Setting and the tests read and edit the settings files in this folder.
		/// </summary>
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Read once, so every expected date and age in a test run is computed from the same day.
		/// </summary>
		public static readonly DateTime Today = DateTime.Today;
		/// <summary>
		/// A new Guid name per instance, so no two instances use the same store file; Dispose
		/// deletes it.
		/// </summary>
		public readonly string Store = Path.Combine(Path.GetTempPath(), "PocketOutlook-" + Guid.NewGuid().ToString("N") + ".xml");
		public readonly frmManilaBirthday Form;
		/// <summary>
		/// The label texts of each answered message box, in the order they were answered.
		/// </summary>
		public readonly List<string> Boxes = new List<string>();
		/// <summary>
		/// Button texts to click, one per box; when none is queued, the box's OK button is clicked.
		/// </summary>
		public readonly Queue<string> Answers = new Queue<string>();
		/// <summary>
		/// Called for a modal form that has no Button at all, so it must be set before such a form
		/// opens.
		/// </summary>
		public Action<Form> OnDialog;
		readonly Timer timer = new Timer();
		/// <summary>
		/// Dialogs already answered, so that a dialog still listed in OpenForms on a later tick is
		/// not clicked twice.
		/// </summary>
		readonly List<Form> handled = new List<Form>();

		public App(Action<App> prepare = null, bool show = true)
		{
			// Overwrites any settings file a previous test changed and removes its saved
			// selection, so each instance starts from the same files.
			foreach ( string file in Directory.GetFiles(Path.Combine(Dir, "fresh")) )
				File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)), true);
			File.Delete(Path.Combine(Dir, "SavedCalendarEntries.xml"));
			File.Copy(Path.Combine(Dir, "fresh", "PocketOutlook.xml"), Store, true);
			Environment.SetEnvironmentVariable("POCKETOUTLOOK_STORE", Store);
			// prepare runs after the fresh copies exist and before the form is built, so its edits
			// to them and to Store are what the form starts on.
			if ( prepare!=null )
				prepare(this);
			// Started before the form is built so that a message box shown during construction
			// still gets answered.
			timer.Interval=50;
			timer.Tick+=delegate { Answer(); };
			timer.Start();
			Form=new frmManilaBirthday();
			if ( show )
				Form.Show();
		}

		public static string Beside(string name)
		{
			return Path.Combine(Dir, name);
		}

		// Sets one setting in the program's config file before it starts.
		public void Config(string name, string value)
		{
			XDocument config = XDocument.Load(Beside("ManilaBirthdayConfig.xml"));
			config.Root.Element(name).Value=value;
			config.Save(Beside("ManilaBirthdayConfig.xml"));
		}

		public string Setting(string name)
		{
			return (string)XDocument.Load(Beside("ManilaBirthdayConfig.xml")).Root.Element(name);
		}

		public XDocument StoreXml
		{
			get { return XDocument.Load(Store); }
		}

		public void Menu(params string[] path)
		{
			Menu.MenuItemCollection items = Form.Menu.MenuItems;
			MenuItem item = null;
			// Each text must match exactly one item at its level, or Single throws; path needs at
			// least one text, and only the last item is clicked.
			foreach ( string text in path ) {
				item=items.Cast<MenuItem>().Single(m => m.Text==text);
				items=item.MenuItems;
			}
			item.PerformClick();
		}

		public BirthdayKListControl List
		{
			get { return Form.Controls.OfType<BirthdayKListControl>().Single(); }
		}

		public List<IKListItem> Shown
		{
			get
			{
				// The stub keeps the list's items in this private field in the order they were
				// added, which is also their order from top to bottom.
				FieldInfo items = typeof(KListControl).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance);
				return ((ArrayList)items.GetValue(List)).Cast<IKListItem>().ToList();
			}
		}

		public List<string> Texts
		{
			get { return Shown.Select(Text).ToList(); }
		}

		public string Header
		{
			get { return Form.Controls.OfType<ManilaHeader>().Single().Text; }
		}

		public static string Text(IKListItem item)
		{
			// Each item type gets its own text form; any other item, such as a plain separator,
			// reads as "-", which the tests filter out.
			if ( item is ManilaPanelNewItem ) {
				ManilaPanelNewItem i = (ManilaPanelNewItem)item;
				return i.MainText.Trim() + " | " + i.SecondaryText.Trim();
			}
			if ( item is ManilaPanelCheckBoxItem ) {
				ManilaPanelCheckBoxItem i = (ManilaPanelCheckBoxItem)item;
				return (i.Checked ? "[x] " : "[ ] ") + i.MainText.Trim() + " | " + i.SecondaryText.Trim();
			}
			if ( item is ManilaPanelOnOffItem ) {
				ManilaPanelOnOffItem i = (ManilaPanelOnOffItem)item;
				return i.MainText + " " + i.CurrentStatus;
			}
			if ( item is ManilaPanelExtButtonItem ) {
				ManilaPanelExtButtonItem i = (ManilaPanelExtButtonItem)item;
				return i.MainText + " " + i.SecondaryText + " [" + i.ButtonText + "]";
			}
			if ( item is ManilaPanelGroupSeparatorItem ) {
				ManilaPanelGroupSeparatorItem i = (ManilaPanelGroupSeparatorItem)item;
				return "# " + i.Text_left + " " + i.Text_right;
			}
			return "-";
		}

		// A tap on the first shown item whose text starts with the given one; atRight taps its switch or button.
		public void Tap(string text, bool atRight = false)
		{
			IKListItem item = Shown.First(i => Text(i).StartsWith(text));
			// Calls OnMouseUp directly with isSamePoint true, in the item's own coordinates: x = 2
			// lies at the left edge, and Width - 2 lies inside the switch or button drawn at the
			// right.
			item.OnMouseUp(atRight ? item.Bounds.Width - 2 : 2, 2, true);
		}

		void Answer()
		{
			foreach ( Form dialog in Application.OpenForms.Cast<Form>().ToList() ) {
				if ( !dialog.Modal || handled.Contains(dialog) )
					continue;
				handled.Add(dialog);
				Control[] controls = All(dialog).ToArray();
				// A dialog without buttons is handed to OnDialog instead of being clicked.
				if ( !controls.OfType<Button>().Any() ) {
					OnDialog(dialog);
					continue;
				}
				Boxes.Add(string.Join(" ", controls.OfType<Label>().Select(l => l.Text)));
				// The answer picks a button by its text; Single throws when no button or several
				// buttons match.
				string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
				controls.OfType<Button>().Single(b => answer==null ? b.DialogResult==DialogResult.OK : b.Text==answer).PerformClick();
			}
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach ( Control c in parent.Controls ) {
				yield return c;
				foreach ( Control child in All(c) )
					yield return child;
			}
		}

		public void Dispose()
		{
			// The timer is disposed first so that no tick runs against a disposed form.
			timer.Dispose();
			Form.Dispose();
			File.Delete(Store);
		}
	}
}
