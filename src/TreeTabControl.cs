using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using std;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Tells which page was pressed and with which mouse button.
/// </summary>
internal class MouseOnPageEventArgs
{
	// Fields
	public TreeTabPage Page;
	public MouseButtons Button;

	// Methods
	public MouseOnPageEventArgs()
	{
	}
}

internal partial class PathHandle : IDisposable
{
	// Fields
	private unsafe AbsoluteServerPath* m_ptr;

	// Methods
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}


	public unsafe PathHandle(AbsoluteServerPath* ptr)
	{
	this.m_ptr = ptr;
	}

	[SpecialName]
	public unsafe AbsoluteServerPath* op_PointerDereference()
	{
	return this.m_ptr;
	}
}

/// <summary>
/// Owns the path handle, which is disposed along with the event args.
/// </summary>
internal partial class DoubleClickVirtualTabEventArgs : IDisposable
{
	// Fields
	public readonly PathHandle path;

	// Methods
public void Release()
	{
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.path.Dispose();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

}

internal partial class PagesHandle : IDisposable
{
	// Fields
	private unsafe NativePageVector* m_ptr;

	// Methods
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DeleteTarget();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe PagesHandle(NativePageVector* ptr)
	{
		this.m_ptr = ptr;
	}

	[SpecialName]
	public unsafe NativePageVector* op_MemberSelection()
	{
		return this.m_ptr;
	}
}

internal partial class TreeTabControl : UserControl
{
	// Events
	private EventHandler selected_index_changed_handler;
	private MouseDownOnPageEventHandler mouse_down_on_page_handler;
	private DoubleClickVirtualTabEventHandler double_click_virtual_tab_handler;

	// Fields
	private readonly PagesHandle pages;
	private readonly TreeTabPageTitles page_titles;
	private readonly TreeTabPageContainer page_container;
	private readonly Panel panel;
	private TreeTabPage selected_page;
	private TreeTabPage last_selected_page;

	// Methods
	//number of pages: the page vector's (last - first) divided by the pointer size
	public unsafe uint get_count()
	{
	NativePageVector* vector = pages.op_MemberSelection();
	return (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) >> 2);
	}

public
TreeTabPage get_selected_page()
	{
	return this.selected_page;
	}

public void select_last_page()
	{
	TreeTabPage last_page = this.last_selected_page;
	// Nothing happens when no page has been selected before.
	if (last_page != null)
		{
		this.set_selected_page(last_page);
		}
	} //select_last_page

	public event EventHandler SelectedIndexChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.selected_index_changed_handler = (EventHandler) Delegate.Combine(this.selected_index_changed_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.selected_index_changed_handler = (EventHandler) Delegate.Remove(this.selected_index_changed_handler, value);
		}
	}

	[SpecialName]
protected
void raise_SelectedIndexChanged(object value0, EventArgs value1)
	{
		EventHandler handler = this.selected_index_changed_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

	public event MouseDownOnPageEventHandler MouseDownOnPage
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.mouse_down_on_page_handler = (MouseDownOnPageEventHandler) Delegate.Combine(this.mouse_down_on_page_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.mouse_down_on_page_handler = (MouseDownOnPageEventHandler) Delegate.Remove(this.mouse_down_on_page_handler, value);
		}
	}

	[SpecialName]
protected
void raise_MouseDownOnPage(object value0, MouseOnPageEventArgs value1)
	{
		MouseDownOnPageEventHandler handler = this.mouse_down_on_page_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

	public event DoubleClickVirtualTabEventHandler DoubleClickVirtualTab
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.double_click_virtual_tab_handler = (DoubleClickVirtualTabEventHandler) Delegate.Combine(this.double_click_virtual_tab_handler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.double_click_virtual_tab_handler = (DoubleClickVirtualTabEventHandler) Delegate.Remove(this.double_click_virtual_tab_handler, value);
		}
	}

	[SpecialName]
protected
void raise_DoubleClickVirtualTab(object value0, DoubleClickVirtualTabEventArgs value1)
	{
		DoubleClickVirtualTabEventHandler handler = this.double_click_virtual_tab_handler;
		if (handler != null)
		{
			handler(value0, value1);
		}
	}

private
void on_page_title_changed(object a, EventArgs b)
	{
	this.update_titles();
	}

private
void on_got_focus(object a, EventArgs b)
	{
	// Passes focus on to the first child so that keys reach the page area.
	if (1 <= this.Controls.Count)
		{
		this.Controls[0].Focus();
		}
	}

private unsafe
void on_key_down(object sender, KeyEventArgs e)
	{
	uint num = this.get_count();
	// Ctrl+Tab moves forward and Ctrl+Shift+Tab moves back, only when there are at least two
	// pages. Alt+Ctrl+Tab is ignored.
	if ((1 < num) && ((!e.Alt && e.Control) && (e.KeyCode == Keys.Tab)))
		{
		uint next_index;
		uint index = this.get_page_index(this.selected_page);
		if (e.Shift)
			{
			// Wrapping around at the ends is left to the titles control.
			next_index = this.page_titles.get_previous_index(index);
			}
		else
			{
			next_index = this.page_titles.get_next_index(index);
			}

		//each page slot holds a GCHandle to its TreeTabPage
		NativePageSlot* slot = Module1.PageVectorAt(pages.op_MemberSelection(), next_index);
		// The slot's first int is a GCHandle value, read as 32 bits.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		this.set_selected_page((TreeTabPage)handle.Target);
		}
	}

private
void on_mouse_down(object sender, MouseEventArgs e)
	{
	MouseOnPageEventArgs args;
	// Clicks outside every page raise nothing.
	TreeTabPage page = this.find_page_position(e.X, e.Y);
	if (page != null)
		{
		args = new MouseOnPageEventArgs();
		args.Button = e.Button;
		args.Page = page;
		this.raise_MouseDownOnPage(this, args);
		}
	}


public void Reinitialize()
	{
	}

	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// The child controls and then the native page vector are disposed last, each in its own
		// finally.
		if (disposing)
		{
			try
			{
				base.Dispose(true);
			}
			finally
			{
				try
				{
					this.panel.Dispose();
				}
				finally
				{
					try
					{
						this.page_container.Dispose();
					}
					finally
					{
						try
						{
							this.page_titles.Dispose();
						}
						finally
						{
							this.pages.Dispose();
						}
					}
				}
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}

internal partial class PathHandle
{
	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing && this.m_ptr != null)
		{
			Module1.destroy_server_path((byte*)this.m_ptr);
			Module1.delete(this.m_ptr);
			this.m_ptr = null;
		}
	}
}

internal partial class PagesHandle
{
	private unsafe void DeleteTarget()
	{
		if (this.m_ptr != null)
		{
			Module1.ReleaseGCHandleVector(this.m_ptr);
			Module1.delete(this.m_ptr);
			this.m_ptr = null;
		}
	}
}

/// <summary>
/// The pages are kept in the native page vector, a GCHandle of each page in a 4-byte slot, in the
/// order of their titles. Only the selected page is visible.
/// </summary>
internal partial class TreeTabControl
{
	public unsafe TreeTabControl()
	{
		this.pages = new PagesHandle((NativePageVector*)Module1.@new(24));
		this.page_titles = new TreeTabPageTitles();
		this.page_titles.MouseDown += new MouseEventHandler(this.on_mouse_down);
		this.page_titles.MouseDoubleClick += new MouseEventHandler(this.on_mouse_double_click);
		this.page_container = new TreeTabPageContainer();
		this.panel = new Panel();
		this.panel.Dock = DockStyle.Top;
		this.panel.AutoSize = true;
		this.panel.Controls.Add(this.page_titles);
		this.Controls.Add(this.page_container);
		this.Controls.Add(this.panel);
		this.GotFocus += new EventHandler(this.on_got_focus);
	}

	public unsafe TreeTabPage get_page(uint index)
	{
		NativePageSlot* slot = Module1.PageVectorAt(this.pages.op_MemberSelection(), index);
		return (TreeTabPage)((GCHandle)new IntPtr(*(int*)slot)).Target;
	}

	/// <summary>Adds the page after the others, its title last.</summary>
	public unsafe void add_page(TreeTabPage page)
	{
		NativePageSlot* slot = (NativePageSlot*)Module1.vector_append_slot(this.pages.op_MemberSelection(), 4);
		*(int*)slot = (int)(IntPtr)GCHandle.Alloc(page);
		page.tree_tab_control = this;
		page.TitleChanged += new EventHandler(this.on_page_title_changed);
		page.KeyDown += new KeyEventHandler(this.on_key_down);
		page.Visible = false;
		this.page_container.Controls.Add(page);
		this.update_titles();
	}

	/// <summary>
	/// Takes the page out; when it was selected, the page that takes its place in the order is
	/// selected instead.
	/// </summary>
	public unsafe void remove_page(TreeTabPage page)
	{
		uint index = this.get_page_index(page);
		uint count = this.get_count();
		if (index == count)
			return;
		NativePageSlot* slot = Module1.PageVectorAt(this.pages.op_MemberSelection(), index);
		Module1.FreeGCHandleSlotValue(slot);
		Module1.memmove_s(slot, (count - index) * 4, (byte*)slot + 4, (count - index - 1) * 4);
		*(int*)((byte*)this.pages.op_MemberSelection() + 16) -= 4;
		page.TitleChanged -= new EventHandler(this.on_page_title_changed);
		page.KeyDown -= new KeyEventHandler(this.on_key_down);
		this.page_container.Controls.Remove(page);
		page.tree_tab_control = null;
		if (this.last_selected_page == page)
			this.last_selected_page = null;
		if (this.selected_page == page)
		{
			this.selected_page = null;
			if (count > 1)
				this.set_selected_page(this.get_page(index < count - 1 ? index : index - 1));
			else
				this.raise_SelectedIndexChanged(this, new EventArgs());
		}
		this.update_titles();
	}

	public void set_selected_page(TreeTabPage page)
	{
		if (page == this.selected_page)
			return;
		TreeTabPage old_page = this.selected_page;
		this.selected_page = page;
		if (old_page != null)
		{
			old_page.Visible = false;
			old_page.lost_selection();
			this.last_selected_page = old_page;
		}
		if (page != null)
		{
			page.Visible = true;
			page.got_selection();
		}
		this.update_titles();
		this.raise_SelectedIndexChanged(this, new EventArgs());
	}

	/// <summary>The page's place in the order; the page count when it is not here.</summary>
	public unsafe uint get_page_index(TreeTabPage page)
	{
		uint count = this.get_count();
		for (uint index = 0; index < count; index++)
			if (this.get_page(index) == page)
				return index;
		return count;
	}

	/// <summary>A double click on a virtual tab, the folder of several tabs, raises DoubleClickVirtualTab.</summary>
	private unsafe void on_mouse_double_click(object sender, MouseEventArgs e)
	{
		string folder = this.page_titles.find_virtual_title(e.X, e.Y);
		if (folder == null)
			return;
		AbsoluteServerPath* path = (AbsoluteServerPath*)Module1.@new(60);
		Module1.server_path_from_cli(path, folder);
		using (DoubleClickVirtualTabEventArgs args = new DoubleClickVirtualTabEventArgs(new PathHandle(path)))
			this.raise_DoubleClickVirtualTab(this, args);
	}

	private TreeTabPage find_page_position(int x, int y)
	{
		int index = this.page_titles.find_title(x, y);
		return index < 0 ? null : this.get_page((uint)index);
	}

	private unsafe void update_titles()
	{
		uint count = this.get_count();
		TreeTabPageTitleInfo*[] infos = new TreeTabPageTitleInfo*[count];
		for (uint index = 0; index < count; index++)
			infos[index] = this.get_page(index).get_title_info();
		this.page_titles.set_titles(infos, this.selected_page == null ? count : this.get_page_index(this.selected_page));
	}
}

internal partial class DoubleClickVirtualTabEventArgs
{
	public DoubleClickVirtualTabEventArgs(PathHandle path)
	{
		this.path = path;
	}
}
