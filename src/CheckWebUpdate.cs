using System;
using System.Windows.Forms;
using System.Deployment.Application;
using System.Runtime.InteropServices;

partial class CheckWebUpdate : Form
{
	private UIStrings	ui_strings;

	private Label	progress_label;
	/// <summary>
	/// update_completed is set as soon as the check reports back. user_cancelled is set if the form
	/// closes before that.
	/// </summary>
	private bool	update_completed, user_cancelled;
	private CheckForUpdateCompletedEventArgs	update_info;

	private
	void detach()
	{
	this.Load-= on_load;
	this.FormClosed-= on_form_closed;

	Module1.get_application_deployment().CheckForUpdateCompleted-= 
																	on_update_completed;
	Module1.get_application_deployment().CheckForUpdateProgressChanged-= 
																	on_progress_changed_worker_thread;
	}

public
CheckForUpdateCompletedEventArgs get_update_info()
	{
	return update_info;
	}

		//called when the update check has finished; the result is kept
		//unless the check was cancelled or the user cancelled the dialog
private
void on_update_completed(object sender, CheckForUpdateCompletedEventArgs e)
	{
	// Unsubscribe first so that no further progress or completion events reach this form while it
	// closes.
	detach_from_update();           //stop processing all events from Update

	if (!e.Cancelled && !user_cancelled)
		{
		if (e.Error != null)
			{
			Module1.warning_box(e.Error.Message, this.Text);
			// On an error, the result closes the dialog as cancelled and update_info stays null.
			this.DialogResult = DialogResult.Cancel;
			return;
			}

		update_info = e;

	  // Only reached when there is no error and nobody cancelled. update_info is set before the
	  // dialog closes, so callers can read it after ShowDialog returns.
	  this.DialogResult = DialogResult.OK;
		}
	} //on_update_completed

private
void on_form_closed(Object a, FormClosedEventArgs b)
	{
	// Closing before completion means the user gave up, so the background check is cancelled. A
	// completion that still arrives is then ignored because user_cancelled is set.
	if (!this.update_completed)            //the update has not completed yet
		{
		this.user_cancelled = true;

																	//cancel the background update check
		Module1.get_application_deployment().CheckForUpdateAsyncCancel();    
 		}

//else dialog is closing after the update check has completed
	}


private
void detach_from_update()
	{
	update_completed = true;

	Module1.get_application_deployment().CheckForUpdateCompleted-= 
																	on_update_completed;

	Module1.get_application_deployment().CheckForUpdateProgressChanged-= 
																	on_progress_changed_worker_thread;
	} //detach_from_update


protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	if (disposing)
		{
		// detach runs first, and base disposal still happens if it throws. The return inside the
		// try skips Dispose(false).
		try
			{
			this.detach();
			return;
			}
		finally
			{
			base.Dispose(true);
			}
		}
	base.Dispose(false);
	}
}

partial class CheckWebUpdate
{
public unsafe
CheckWebUpdate(UIStrings ui_strings)
	{
	this.ui_strings = ui_strings;
	DialogHelper	helper = new DialogHelper(this);
	helper.autoscale();
	this.Text = Module1.wstring_to_cli(ui_strings.text("Check for updates"));
	this.FormBorderStyle = FormBorderStyle.FixedDialog;
	this.MaximizeBox     = false;
	this.MinimizeBox     = false;
	this.ShowInTaskbar   = false;
	this.StartPosition   = FormStartPosition.CenterParent;
	this.ClientSize      = new System.Drawing.Size(320, 90);

	progress_label = helper.create_label(ui_strings.text("Checking for updates..."));
	Panel	top = new PanelHost();
	top.Dock = DockStyle.Fill;
	top.Controls.Add(progress_label);

	FlowLayoutPanel	bottom = new FlowPanelHost();
	bottom.FlowDirection = FlowDirection.RightToLeft;
	bottom.AutoSize = true;
	bottom.Dock     = DockStyle.Bottom;
	bottom.Controls.Add(helper.create_cancel_button(ui_strings.text("Cancel")));
	helper.combine_panels(top, bottom);

	this.Load+= on_load;
	this.FormClosed+= on_form_closed;
	}

		//subscribe before starting, so no event of this check is missed
private
void on_load(object sender, EventArgs e)
	{
	Module1.get_application_deployment().CheckForUpdateCompleted+= 
																	on_update_completed;
	Module1.get_application_deployment().CheckForUpdateProgressChanged+= 
																	on_progress_changed_worker_thread;
	Module1.get_application_deployment().CheckForUpdateAsync();
	}

private
void on_progress_changed_worker_thread(object sender, DeploymentProgressChangedEventArgs e)
	{
	if (this.InvokeRequired)
		this.BeginInvoke(new DeploymentProgressChangedEventHandler(on_progress_changed), sender, e);
	else
		on_progress_changed(sender, e);
	}

private unsafe
void on_progress_changed(object sender, DeploymentProgressChangedEventArgs e)
	{
	progress_label.Text = String.Format(Module1.wstring_to_cli(ui_strings.text("Checking for updates... {0}%")), 
																	e.ProgressPercentage);
	}
}
