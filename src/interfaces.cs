/*
 * Declares contracts with no code of their own. IBaseFileListViewHost takes in IIndicateOperation
 * and IShowToolTip and adds three members of its own. raise_key_down has the same signature there
 * and in IKeyDown, so one public method of a class can implement both.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// What a file list asks of the page that holds it.
/// </summary>
internal interface IBaseFileListViewHost : IIndicateOperation, IShowToolTip
{
    void waiting_failed(Exception e);
    void update();
    void raise_key_down(KeyEventArgs e);
}

internal interface IIndicateOperation
{
    void indicate_operation();
}

internal interface IShowToolTip
{
    /// <summary>
    /// Unsafe because the title and text come as pointers to native wide strings rather than
    /// managed strings, so every implementation needs unsafe code enabled.
    /// </summary>
    unsafe void show_warning_tooltip(std.NativeWideString* title, std.NativeWideString* text);
    unsafe void show_info_tooltip(std.NativeWideString* title, std.NativeWideString* text);
}

internal interface IChangeableSelection
{
    void got_selection();
    void lost_selection();
}

internal interface IKeyDown
{
    void raise_key_down(KeyEventArgs e);
}

internal interface ISwitchToView
{
}

internal delegate void ListBrowseEventHandler(string path);
internal delegate void TabBrowseEventHandler(string path);
internal delegate void MouseDownOnPageEventHandler(object sender, MouseOnPageEventArgs e);
internal delegate void DoubleClickVirtualTabEventHandler(object sender, DoubleClickVirtualTabEventArgs e);
