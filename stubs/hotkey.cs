// Stand-in for Win32's RegisterHotKey/UnregisterHotKey: the key combination is grabbed on the X
// server's root window (libX11's XGrabKey), and a thread that watches for it calls the window's
// handler on the window's thread, where Windows would post WM_HOTKEY.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal partial class Module1
{
    internal const uint MOD_ALT = 1, MOD_CONTROL = 2, MOD_SHIFT = 4;

    [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
    [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] private static extern int XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libX11.so.6")] private static extern int XGrabKey(IntPtr display, int keycode, uint modifiers, IntPtr window, bool owner_events, int pointer_mode, int keyboard_mode);
    [DllImport("libX11.so.6")] private static extern int XUngrabKey(IntPtr display, int keycode, uint modifiers, IntPtr window);
    [DllImport("libX11.so.6")] private static extern int XPending(IntPtr display);
    [DllImport("libX11.so.6")] private static extern int XNextEvent(IntPtr display, IntPtr xevent);

    private sealed class HotKey
    {
        public IntPtr display;
        public volatile bool stop;
        public Thread watcher;
    }

    private static readonly System.Collections.Generic.Dictionary<int, HotKey> hot_keys = new System.Collections.Generic.Dictionary<int, HotKey>();

    /// <summary>
    /// From now on the combination of modifiers (MOD_ flags) and the letter or digit key raises
    /// on_hotkey on window's thread. Returns false when the display cannot be reached.
    /// </summary>
    internal static bool RegisterHotKey(Control window, int id, uint modifiers, Keys key, MethodInvoker on_hotkey)
    {
        UnregisterHotKey(window, id);
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        if (display == IntPtr.Zero)
            return false;
        IntPtr root = XDefaultRootWindow(display);
        int keycode = XKeysymToKeycode(display, (IntPtr)char.ToLowerInvariant((char)key));
        uint mask = ((modifiers & MOD_SHIFT) != 0 ? 1u : 0) | ((modifiers & MOD_CONTROL) != 0 ? 4u : 0) | ((modifiers & MOD_ALT) != 0 ? 8u : 0);
        // The grab holds with Caps Lock (2) and Num Lock (16) on as well.
        foreach (uint locks in new uint[] { 0, 2, 16, 18 })
            XGrabKey(display, keycode, mask | locks, root, true, 1, 1);
        HotKey hot_key = new HotKey { display = display };
        lock (hot_keys)
            hot_keys[id] = hot_key;
        Thread watcher = new Thread(() =>
        {
            IntPtr xevent = Marshal.AllocHGlobal(192);
            while (!hot_key.stop)
            {
                if (XPending(display) == 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                XNextEvent(display, xevent);
                // KeyPress is event type 2.
                if (Marshal.ReadInt32(xevent) == 2 && window.IsHandleCreated)
                    window.BeginInvoke(on_hotkey);
            }
            Marshal.FreeHGlobal(xevent);
            // The grab goes (AnyModifier is 1 << 15) before UnregisterHotKey, which waits for this
            // thread, returns: closing the display waits until the server has done it.
            XUngrabKey(display, keycode, 1u << 15, root);
            XCloseDisplay(display);
        });
        hot_key.watcher = watcher;
        watcher.IsBackground = true;
        watcher.Start();
        return true;
    }

    internal static void UnregisterHotKey(Control window, int id)
    {
        lock (hot_keys)
        {
            HotKey hot_key;
            if (hot_keys.TryGetValue(id, out hot_key))
            {
                hot_key.stop = true;
                hot_key.watcher.Join();
                hot_keys.Remove(id);
            }
        }
    }
}
