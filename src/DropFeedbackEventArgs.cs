using Microsoft.VisualC;
using System.Windows.Forms;
using System.Runtime.InteropServices;

// DropFeedbackEventArgs
internal class DropFeedbackEventArgs
{
	// Fields
	public bool DropEnabled;
	/// <summary>
	/// The event args carry whether a drop is allowed, together with the original drag arguments,
	/// to the handler.
	/// </summary>
	public DragEventArgs e;

	// Methods
	public DropFeedbackEventArgs([MarshalAs(UnmanagedType.U1)] bool DropEnabled, DragEventArgs e)
	{
		this.DropEnabled = DropEnabled;
		this.e = e;
	}
}
