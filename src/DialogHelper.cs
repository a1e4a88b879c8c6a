using System;
using System.Drawing;
using System.Windows.Forms;
using std;
using boost;
using System.Runtime.InteropServices;

/// <summary>
/// Builds the shared parts of the dialog passed in through the dialog field: labels, button rows,
/// centring margins, font scaling and fading.
/// </summary>
class DialogHelper
{
	private   Form            dialog;
	private   FadeHelper      fader;

	public DialogHelper(Form dialog)
	{
	this.dialog = dialog;
	}

	/// <summary>
	/// The label fills its cell and centres its text vertically, so it lines up with controls
	/// beside it in a layout panel.
	/// </summary>
	public unsafe Label create_label(NativeWideString* text)
	{
	Label	label = new Label();
	label.AutoSize = true;
	label.TextAlign = ContentAlignment.MiddleLeft;
	label.Dock      = System.Windows.Forms.DockStyle.Fill;

	label.Text = Module1.wstring_to_cli(text);

	return label;
	}

	public void combine_panels(System.Windows.Forms.Panel  top_panel, 
																Panel  bottom_panel)
	{
	// The host panel is inset and anchored on all sides before the two panels are added, so both
	// panels grow with the dialog and the size grip stays visible.
	Panel	superpanel = new PanelHost();
	this.resize_panel_to_leave_size_grip_visible(superpanel);
	superpanel.Controls.Add(top_panel);
	superpanel.Controls.Add(bottom_panel);

	dialog.Controls.Add(superpanel);
	} //combine_panels


	//sets Dock == bottom (b1 left, b2 middle, b3 right) and swap b1 and b3 tab order
public Panel create_bottom_panel(Button b1, Button b2, Button b3)
	{
	// With RightToLeft flow, the first control added sits furthest right, so b3 is added first and
	// b1 last to end up left to right.
	FlowLayoutPanel	p = new FlowPanelHost();
	p.FlowDirection = FlowDirection.RightToLeft;

	p.AutoSize = true;
	p.Dock     = DockStyle.Bottom;

	p.Controls.Add(b3);
	p.Controls.Add(b2);
	p.Controls.Add(b1);

	//TabIndex swap. b3 becomes b1, b1 becomes b3
	int	tmp_tabindex = b1.TabIndex;
	b1.TabIndex = b3.TabIndex;
	b3.TabIndex = tmp_tabindex;

	return p;
	}


	//sets Dock == bottom, ok left, cancel right and swap ok and cancel tab order
public Panel create_bottom_panel(Button ok, Button cancel)
	{
	// Cancel is added first so that it sits at the far right of the RightToLeft flow.
	FlowLayoutPanel	p = new FlowPanelHost();
	p.FlowDirection = FlowDirection.RightToLeft;

	p.AutoSize = true;
	p.Dock     = DockStyle.Bottom;

	p.Controls.Add(cancel);
	p.Controls.Add(ok);

	//TabIndex swap. ok becomes cancel, cancel becomes ok
	int	tmp_tabindex = ok.TabIndex;
	ok.TabIndex     = cancel.TabIndex;
	cancel.TabIndex = tmp_tabindex;

	return p;
	}


	//put left_button at the left, right_buttons at the right
	//but no TabIndex swap
public Panel create_3buttons_panel(Button left_button, 
																				Panel  right_buttons)
	{
	// Wrapping the single button in its own flow panel lets it take the first of the two table
	// columns while the right panel fills the second.
	FlowLayoutPanel		left = new FlowPanelHost();
	left.AutoSize = true;
	left.Controls.Add(left_button);

	TableLayoutPanel	right_left = new TableLayoutPanel();
	right_left.ColumnCount = 2;
	right_left.AutoSize = true;
	right_left.Dock = DockStyle.Bottom;
	right_left.Controls.Add(left);
	right_left.Controls.Add(right_buttons);

	return right_left;
	}


	//dialog.FormBorderStyle = Sizable, centered on parent
	//no maximize, minimize buttons, show in taskbar = false, fade effects
public unsafe void init_sizable_dialog(GeneralSettings* settings)
	{
	// The fader must exist before update_settings is called, because update_settings uses it
	// without a null check.
	fader = new FadeHelper(dialog);
	fader.set_general_settings(settings);

	dialog.FormBorderStyle = FormBorderStyle.Sizable;
	dialog.MaximizeBox     = false;
	dialog.MinimizeBox     = false;

	dialog.StartPosition   = FormStartPosition.CenterParent;
	dialog.ShowInTaskbar   = false;
	} //init_sizable_dialog


	//enable/disable fade effects
public unsafe void update_settings(GeneralSettings* settings)
	{
	fader.set_general_settings(settings);
	}


									//pressing enter performs the ok operation
	//also sets AutoSize = true
public unsafe Button create_ok_button(NativeWideString* text, EventHandler on_ok)
	{
	Button	ok = new Button();
	ok.AutoSize = true;
	ok.Text = Module1.wstring_to_cli(text);
	ok.Click+= on_ok;
	// Becoming the AcceptButton makes Enter trigger on_ok anywhere in the dialog.
	dialog.AcceptButton = ok;

	return ok;
	}

									//pressing esc closes dialog, doesn't cause validation
									//also sets AutoSize = true
public unsafe
Button create_cancel_button(NativeWideString* text)
	{
	Button	cancel = new Button();
	cancel.AutoSize = true;
	cancel.Text = Module1.wstring_to_cli(text);
	// DialogResult.Cancel closes a modal dialog on click without any handler. CausesValidation =
	// false lets it close while a field holds invalid input.
	cancel.DialogResult = DialogResult.Cancel;
	cancel.CausesValidation = false;
	dialog.CancelButton = cancel;

	return cancel;
	}


	//a button sized to its text, on_click handling its clicks
public unsafe Button create_button(NativeWideString* text, EventHandler on_click)
	{
	Button	button = new Button();
	button.AutoSize = true;
	button.Text = Module1.wstring_to_cli(text);
	button.Click+= on_click;
	return button;
	}


	//main fills the left column, the buttons stack in the right one
public TableLayoutPanel create_side_buttons_panel(Control main, Button[] buttons)
	{
	FlowLayoutPanel	column = new FlowPanelHost();
	column.FlowDirection = FlowDirection.TopDown;
	column.AutoSize = true;
	column.Controls.AddRange(buttons);

	TableLayoutPanel	table = new TableLayoutHost();
	table.Dock = DockStyle.Fill;
	table.ColumnCount = 2;
	table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
	table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
	table.Controls.Add(main, 0, 0);
	table.Controls.Add(column, 1, 0);
	return table;
	}


	//create non button-looking button
public unsafe
Button create_bitmap_button(NativeWideString* image_file)   //image embedded directly in exe
	{
	Button	newbutton = new Button();
	// The button is a fixed 26x26 so the centred background image decides how it looks.
	Size	size = new Size(26, 26);
	newbutton.Size = size;
	newbutton.BackgroundImage = Module1.make_bitmap_from_resourcex(image_file);
	newbutton.BackgroundImageLayout = ImageLayout.Center;

	return newbutton;
	}


	//horizontally centers target_control over source_control (at top_margin distance away) 
	//by setting the left margin to get that effect
public void hor_center(Control target_control,
										Control source_control, uint top_margin)
	{
	// Example: with a source 100 wide and a target 60 wide, the left margin is 20. If the target
	// is wider than the source, the left margin goes negative.
	Padding	margin = new Padding(
													(source_control.Width - target_control.Width)/2, 
													(int)top_margin, 0, 0);

	target_control.Margin = margin;
	}
  
	//vertically centers adjusted over reference control.  Assumes adjusted is smaller
	//it does this by setting the top and bottom margins properly
public void vert_center(Control adjusted, Control reference)
	{
//when setting the top and bottom margins we preserve all other margins
	Padding	ref_margins = reference.Margin;
	Padding	adj_margins = adjusted.Margin;

	// This is all the vertical room of the reference, margins included, minus the adjusted
	// control's height. Example: margins of 3 and 3, a reference of 23 and an adjusted control of
	// 13 give 16 free, split into 8 on top and 8 below.
	int free_space = ref_margins.Top - adjusted.Height + reference.Height + ref_margins.Bottom;
	int top = free_space/2;
	// When the free space is odd, the bottom margin gets the extra pixel.
	Padding	margins = new Padding(adj_margins.Left, top, adj_margins.Right, 
																			free_space - top);
	adjusted.Margin = margins;
	}


public
void autoscale()
	{
	// A 6x13 base font size scales the dialog by the ratio of the current font to that size.
	System.Drawing.SizeF	new_scale = new SizeF(6F, 13F);
	dialog.AutoScaleDimensions = new_scale;
	dialog.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	}


	//leaves a 7 pixel border around the panel so the size grip stays visible
public void resize_panel_to_leave_size_grip_visible(System.Windows.Forms.Panel panel)
	{
	Padding	padding = new Padding(0);
	panel.Padding = padding;

	Point	p = new Point(7, 7);
	panel.Location = p;

	// The panel is 14 narrower and shorter than the client area, which leaves 7 pixels on every
	// side. This size only holds if the dialog's client size is already final, and the anchors
	// keep the border as the dialog resizes.
	Size	s = new Size(dialog.ClientRectangle.Width - 14, 
																										dialog.ClientRectangle.Height - 14);
	panel.Size = s;
  panel.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
																| AnchorStyles.Left) 
																| AnchorStyles.Right);
	} //resize_panel_to_leave_size_grip_visible


public	//only changes Enabled when it differs
void change_enable_status(Control control, [MarshalAs(UnmanagedType.U1)] bool enabled)
	{
	if (control.Enabled != enabled)
		control.Enabled = enabled;
	}
} //DialogHelper



/// <summary>
/// Keeps the dialog result to apply once the close fade ends, along with timers for fading in and
/// out.
/// </summary>
partial class FadeHelper
{
	private   DialogResult	dialog_result;
	private   Form      dialog;
	private   FadeTimer	load_timer;
	private   FadeTimer	close_timer;
	private   bool      first_time_closing;	
	private   bool      disable_fade_out;
	private unsafe GeneralSettings*  settings;        //points to the current general settings

	public unsafe void set_general_settings(GeneralSettings* settings)
	{
	this.settings = settings;
	}

	private
	void on_close_timer_stopped()
	{
	// Setting DialogResult is what hides a modal dialog, so the result is held back until the
	// close fade has stopped.
	dialog.DialogResult = dialog_result; // hide the dialog
	}
} //FadeHelper

partial class FadeHelper
{
	//fades the dialog in when it loads and out when it closes, while the settings ask for fading
	public FadeHelper(Form dialog)
	{
	this.dialog = dialog;
	first_time_closing = true;
	load_timer  = new FadeTimer(dialog, true);
	close_timer = new FadeTimer(dialog, false);
	close_timer.stopped += on_close_timer_stopped;
	dialog.Load        += on_load;
	dialog.FormClosing += on_closing;
	dialog.Disposed    += (sender, e) => { load_timer.Dispose(); close_timer.Dispose(); };
	}

	private unsafe uint fade_duration_ms()
	{
	if (!*Module1.general_flag(settings, GeneralFlag.use_fading))
		return 0;
	return *Module1.general_value(settings, GeneralValue.fade_duration_ms);
	}

	private void on_load(object sender, EventArgs e)
	{
	if (0 != fade_duration_ms())
		load_timer.start(fade_duration_ms());
	}

	// The first close of a modal dialog is held back while it fades out; on_close_timer_stopped
	// closes it again with the result it was closing with. Closing for the application or Windows
	// is not held.
	private void on_closing(object sender, FormClosingEventArgs e)
	{
	if (!dialog.Modal || (e.CloseReason != CloseReason.UserClosing && e.CloseReason != CloseReason.None))
		disable_fade_out = true;
	if (e.Cancel || !first_time_closing || disable_fade_out || 0 == fade_duration_ms())
		return;
	first_time_closing = false;
	// A dialog closed without a result (its close box) ends as cancelled.
	dialog_result = dialog.DialogResult == DialogResult.None ? DialogResult.Cancel : dialog.DialogResult;
	e.Cancel = true;
	load_timer.Stop();
	close_timer.start(fade_duration_ms());
	}
} //FadeHelper

/// <summary>
/// Steps the form's opacity from 0 to 1 (fading in) or from its current opacity to 0 over a
/// duration, then raises stopped.
/// </summary>
partial class FadeTimer
{
	private readonly Form form;
	private readonly bool fade_in;
	private double step;

	public event MethodInvoker stopped;

	public FadeTimer(Form form, [MarshalAs(UnmanagedType.U1)] bool fade_in)
	{
	this.form = form;
	this.fade_in = fade_in;
	Interval = 20;
	Tick += on_tick;
	}

	public void start(uint duration_ms)
	{
	step = Interval / (double)duration_ms;
	if (fade_in)
		form.Opacity = 0;
	Start();
	}

	private void on_tick(object sender, EventArgs e)
	{
	double opacity = form.Opacity + (fade_in ? step : -step);
	if (opacity > 0 && opacity < 1)
		{
		form.Opacity = opacity;
		return;
		}
	Stop();
	form.Opacity = fade_in ? 1 : 0;
	if (stopped != null)
		stopped();
	}
}
