/*
 * Shows a modal warning message box with an OK button and no owner.
 */
using System;
using System.Windows.Forms;

internal partial class Module1
{
    internal static void warning_box(string text, string caption)
    {
        System.Windows.Forms.MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
}
