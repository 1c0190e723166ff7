// Stand-in for the Xmlconfig settings library (by VAkos), which no package registry serves.
// Settings are nested XML elements, one per setting name; a setting's value is its element's text.
using System.Collections;
using System.IO;
using System.Xml;

namespace VAkos
{
	public class Xmlconfig
	{
		XmlDocument doc = new XmlDocument();

		// commitOnUnload: the program always passes false and saves by itself.
		public Xmlconfig(string file, bool commitOnUnload)
		{
			if ( File.Exists(file) )
				doc.Load(file);
			else
				doc.AppendChild(doc.CreateElement("configuration"));
		}

		public ConfigSetting Settings
		{
			get { return new ConfigSetting(doc.DocumentElement); }
		}

		public void Save(string file)
		{
			doc.Save(file);
		}
	}

	public class ConfigSetting
	{
		XmlElement element;

		internal ConfigSetting(XmlElement element)
		{
			this.element=element;
		}

		public ConfigSetting this[string name]
		{
			get
			{
				XmlElement child = element[name];
				if ( child==null )
					child=(XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(name));
				return new ConfigSetting(child);
			}
		}

		public string Name
		{
			get { return element.Name; }
		}

		public string Value
		{
			get
			{
				XmlNode text = element.SelectSingleNode("text()");
				return text==null ? "" : text.Value;
			}
			set
			{
				XmlNode text = element.SelectSingleNode("text()");
				if ( text!=null )
					element.RemoveChild(text);
				element.PrependChild(element.OwnerDocument.CreateTextNode(value));
			}
		}

		public bool boolValue
		{
			get { bool b; return bool.TryParse(Value, out b) && b; }
			set { Value=value.ToString(); }
		}

		// A copy of the list, so that a caller may remove children while it walks them.
		public ConfigSetting[] Children()
		{
			ArrayList children = new ArrayList();
			foreach ( XmlNode n in element.ChildNodes ) {
				if ( n is XmlElement )
					children.Add(new ConfigSetting((XmlElement)n));
			}
			return (ConfigSetting[])children.ToArray(typeof(ConfigSetting));
		}

		public int ChildCount(bool recursive)
		{
			int count = 0;
			foreach ( ConfigSetting child in Children() )
				count+=1 + (recursive ? child.ChildCount(true) : 0);
			return count;
		}

		public void Remove()
		{
			if ( element.ParentNode!=null )
				element.ParentNode.RemoveChild(element);
		}

		public void RemoveChildren()
		{
			foreach ( ConfigSetting child in Children() )
				child.Remove();
		}
	}
}
