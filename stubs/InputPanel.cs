// Stand-in for Microsoft.WindowsCE.Forms, the phone's soft keyboard (SIP). A desktop has a real
// keyboard, so the panel only keeps whether the program wants it shown.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		public InputPanel(IContainer container)
		{
			container.Add(this);
		}

		public bool Enabled { get; set; }
	}
}
