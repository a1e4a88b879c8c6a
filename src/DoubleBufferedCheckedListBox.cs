/*
 * A CheckedListBox that paints through a back buffer, which lessens flicker.
 */
using System.Windows.Forms;

internal class DoubleBufferedCheckedListBox : CheckedListBox
{
    public DoubleBufferedCheckedListBox()
    {
        DoubleBuffered = true;
    }
}
