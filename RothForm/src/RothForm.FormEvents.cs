using System;
using System.ComponentModel;
using System.Windows.Forms;

using Library;

namespace RothForm
	{
	public partial class RothForm : BaseForm
		{
/// <summary>
/// Form Load
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void RothForm_Load(object sender, EventArgs e)
			{
			// Sizer
			ResolveSizer();
			// Init
			Init.FormLoad(this);
			}
/// <summary>
/// Form Close
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void RothForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
			// Normal saves the current entries as defaults. Store cancels the close when
			// StoreResolve fails. Modal with OK needs valid output and a description, else the
			// form stays open.
			switch (Mode)
				{
				case BaseFormMode.Normal:
					// Normal close of the main form
					// Pull the data
					PullDataDescribe(true);
					PullDataPerson(true);
					PullDataIn(true);
					PullDataOptPrint(true);
					// Save the user defaults
					StoreSaveDefault();
					break;
				case BaseFormMode.Store:
					// Resolve the open file
					if (!StoreResolve())
						{
						e.Cancel = true;
						}
					break;
				case BaseFormMode.Modal:
					// Secondary modal form
					if (DialogResult == DialogResult.OK)
						{
						// Save and re-load data on form close
						// Validate
						if (DoOutput())
							{
							if (DataDescribe.GetString("Description").Length == 0)
								{
								TabMain.SelectedTab = PageDescription;
								TextDescription.Focus();
								MessageBox.Show("Enter a description", "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
								e.Cancel = true;
								}
							}
						else
							{
							// Cancel the save on error
							e.Cancel = true;
							}
						}
					break;
				}
			// Resolve Init
			if (!e.Cancel)
				{
				// Window state is saved only when the close goes ahead.
				Init.FormSave(this);
				}
			}
/// <summary>
/// Main show
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void RothForm_Activated(object sender, System.EventArgs e)
			{
			// AutoExpire is reset first so the About box shown here does not reopen on the next
			// activation.
			if (AutoExpire)
				{
				AutoExpire = false;
				MainHelpAbout.PerformClick();
				Application.DoEvents();
				}
			if (Init.Exists("AutoTutorial"))
				{
				if (Init.GetBoolean("AutoTutorial"))
					{
					ShowTutorial();
					}
				// The token is cleared whatever its value, so the tutorial check runs on one
				// activation only.
				Init.TokenClear("AutoTutorial");
				}
			}
		}
	}
