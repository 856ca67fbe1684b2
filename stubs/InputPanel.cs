// Stand-in for the Windows Mobile soft keyboard (Microsoft.WindowsCE.Forms.InputPanel), which a PC
// lacks: it keeps whether the keyboard is asked to show, and shows nothing.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled;
	}
}
