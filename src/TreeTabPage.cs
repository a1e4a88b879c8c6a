using Microsoft.VisualC;
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class TitleInfoHandle : IDisposable
{
	// Fields
	private unsafe TreeTabPageTitleInfo* m_ptr;

	// Methods
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Disposing deletes the native target. Finalization does nothing because no finalizer
			// path is shown here.
			this.DeleteTarget();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Hands out the raw pointer it holds. The handle keeps ownership.
	/// </summary>
	[SpecialName]
	public unsafe TreeTabPageTitleInfo* op_MemberSelection()
	{
		return this.m_ptr;
	}

	[SpecialName]
	public unsafe TreeTabPageTitleInfo* op_PointerDereference()
	{
		return this.m_ptr;
	}

	public unsafe TitleInfoHandle(TreeTabPageTitleInfo* ptr)
	{
		this.m_ptr = ptr;
	}
}


/// <summary>
/// One page of the tab control. It raises events when its title changes and when it gains or loses
/// selection.
/// </summary>
internal partial class TreeTabPage : UserControl, IChangeableSelection, IKeyDown
{
	// Events
	private EventHandler title_changed_handler;
	private EventHandler got_selection_handler;
	private EventHandler lost_selection_handler;

	// Fields
	public TreeTabControl   tree_tab_control;
	public readonly TitleInfoHandle title_info;

	// Methods
public void got_selection()
	{
	this.raise_GotSelection(this, new EventArgs());
	}

	public void lost_selection()
	{
	this.raise_LostSelection(this, new EventArgs());
	}

	public event EventHandler TitleChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			// The add and remove accessors are synchronized, so concurrent subscribers don't lose
			// each other's delegates.
			this.title_changed_handler = (EventHandler) Delegate.Combine(this.title_changed_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.title_changed_handler = (EventHandler) Delegate.Remove(this.title_changed_handler, value);
		}
	}

	[SpecialName]
protected
void raise_TitleChanged(object value0, EventArgs value1)
	{
		// Copying the delegate to a local first means a concurrent unsubscribe can't null it
		// between the check and the call.
		EventHandler handler = this.title_changed_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

	public virtual event EventHandler GotSelection
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.got_selection_handler = (EventHandler) Delegate.Combine(this.got_selection_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.got_selection_handler = (EventHandler) Delegate.Remove(this.got_selection_handler, value);
		}
	}

	[SpecialName]
protected virtual
void raise_GotSelection(object value0, EventArgs value1)
	{
		EventHandler handler = this.got_selection_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

	public virtual event EventHandler LostSelection
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.lost_selection_handler = (EventHandler) Delegate.Combine(this.lost_selection_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.lost_selection_handler = (EventHandler) Delegate.Remove(this.lost_selection_handler, value);
		}
	}

	[SpecialName]
protected virtual
void raise_LostSelection(object value0, EventArgs value1)
	{
		EventHandler handler = this.lost_selection_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

public virtual
void raise_key_down(KeyEventArgs e)
	{
	// Lets the owning control pass keys on to this page's own KeyDown handlers.
	this.OnKeyDown(e);
	}

public void Reset()
	{
	}

	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				// The native title info is disposed in finally, so it is freed even if the base
				// disposal throws.
				base.Dispose(true);
			}
			finally
			{
				this.title_info.Dispose();
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}

/// <summary>
/// A page's title info (84 bytes): the folder shown (an AbsolutePath) at 0, the prefix images at
/// 56 and, at 80, the flag that lights the title while the page blinks.
/// </summary>
internal partial class TreeTabPage
{
	private readonly Timer blink_timer;

	public unsafe TreeTabPage()
	{
		this.title_info = new TitleInfoHandle((TreeTabPageTitleInfo*)Module1.@new(84));
		Module1.cli_to_wstring((std.NativeWideString*)this.title_info.op_MemberSelection(), "");
		this.blink_timer = new Timer();
		this.blink_timer.Interval = 300;
		this.blink_timer.Tick += new EventHandler(this.on_blink_timer);
		this.Disposed += new EventHandler((o, e) => this.blink_timer.Dispose());
		this.Dock = DockStyle.Fill;
	}

	public unsafe TreeTabPageTitleInfo* get_title_info()
	{
		return this.title_info.op_MemberSelection();
	}

	/// <summary>The title shows this folder from now on.</summary>
	public unsafe void set_title_path(string path)
	{
		AbsolutePath* title = (AbsolutePath*)this.title_info.op_MemberSelection();
		Module1.DestroyAbsolutePath(title);
		Module1.absolute_path_from_cli(title, path);
		this.raise_TitleChanged(this, new EventArgs());
	}

	/// <summary>Lights the title for a moment, to show that the page did something.</summary>
	public unsafe void blink()
	{
		*((byte*)this.title_info.op_MemberSelection() + 80) = 1;
		this.raise_TitleChanged(this, new EventArgs());
		this.blink_timer.Stop();
		this.blink_timer.Start();
	}

	private unsafe void on_blink_timer(object sender, EventArgs e)
	{
		this.blink_timer.Stop();
		*((byte*)this.title_info.op_MemberSelection() + 80) = 0;
		this.raise_TitleChanged(this, new EventArgs());
	}
}

internal partial class TitleInfoHandle
{
	private unsafe void DeleteTarget()
	{
		TreeTabPageTitleInfo* info = this.m_ptr;
		if (info != null)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			Module1.DestroyTitleInfos(info, (TreeTabPageTitleInfo*)((byte*)info + 84), null, tag);
			Module1.delete(info);
			this.m_ptr = null;
		}
	}
}
