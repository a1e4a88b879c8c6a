/*
 * A ComboBox that paints through a back buffer, which lessens flicker.
 */
using System.Windows.Forms;

internal class DoubleBufferedComboBox : ComboBox
{
    public DoubleBufferedComboBox()
    {
        DoubleBuffered = true;
    }
}
