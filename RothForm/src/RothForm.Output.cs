using System;
using System.Windows.Forms;
using System.Drawing;

using Library;

namespace RothForm
	{
	public partial class RothForm : BaseForm
		{
/// <summary>
/// Produce the output text
/// </summary>
/// <returns></returns>
		private bool DoOutput()
			{
			// Common
			if (!ValidOutput && DoValue())
				{
				// The quote is marked dirty before any check, so even a failed validation leaves
				// it flagged. DoEvents lets pending repaints finish before the slower work below.
				QuoteDirty = true;
				Application.DoEvents();

				bool validate_error = false;
				try
					{
					// Look for errors
					if (DataPerson.GetString("AgentName").Length == 0)
						{
						throw new Validation("Enter the agent name", TextAgentNameFirst);
						}
					if (DataPerson.GetString("ClientName").Length == 0)
						{
						throw new Validation("Enter the client name", TextClientNameFirst);
						}
					// Pull the print options
					PullDataOptPrint(false);
					}
				catch(Validation v)
					{
					validate_error = true;
					// Validation error
					lock_error++;
					// lock_error is raised around the tab jump so TabMain_SelectedIndexChanged
					// does not start a recalculation while the error is being shown.
					TabMain.SelectedTab = v.TheTab;
					v.TheControl.Focus();
					lock_error--;
					// An empty message moves focus without showing a message box.
					if (v.Message.Length > 0)
						{
						MessageBox.Show(v.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					// Other action based upon type
					if (v.TheControl is Button)
						{
						((Button)(v.TheControl)).PerformClick();
						}
					}

				// On a validation error ValidOutput stays false, so callers such as DoPreview and
				// the modal close see failure.
				if (!validate_error)
					{
					this.Cursor = Cursors.WaitCursor;
					// Produce the output
					TheCanvas.Reset(string.Empty);
					// The print library runs only when some option whose name starts with Page is
					// set to 1. With none, the canvas stays empty but the output still counts as
					// valid.
					bool found = false;
					string[] list = DataOptPrint.ListValue();
					foreach (string item in list)
						{
						if (item.StartsWith("Page") && DataOptPrint.GetInt32(item) == 1)
							{
							found = true;
							break;
							}
						}
					if (found)
						{
						// RothPrint
						ProdProfile p_set = new ProdProfile();
						p_set.Import(Profile);
						Packet p_in = new Packet();
						p_in.Import(DataIn);
						p_in["Profile"] = p_set;
						this.Cursor = Cursors.WaitCursor;
						// ProxyMode.In renders through the remote service; any other mode loads
						// the local RothPrint library from RPath.
						if (p_mode == ProxyMode.In)
							{
							// Proxy service
							BasePrintLoad.Service(this, p_setup,
								ServiceURL, ServiceTimeout,	ServiceGate, ServiceKey,
								"RothPrint", "TIFF",
								DataPerson, p_in, DataOut, DataOptPrint, TheCanvas);
							}
						else
							{
							// Local dll
							BasePrintLoad.Invoke(RPath,	"RothPrint",
								DataPerson, p_in, DataOut, DataOptPrint, TheCanvas);
							}
						this.Cursor = Cursors.Default;
						}
					ValidOutput = true;
					this.Cursor = Cursors.Default;
					}
				}
			return ValidOutput;
			}
/// <summary>
/// Make the preview
/// </summary>
/// <returns></returns>
		private bool DoPreview()
			{
			if (!ValidPreview)
				{
				if (DoOutput())
					{
					Application.DoEvents();

					// Preview
					int p_res = PreviewPrint.PixelPerInch(
						(decimal)TheCanvas.PageMaxWidth / 1440);
					// The resolution comes from the page width in inches: twips divided by 1440,
					// so a width of 12240 gives 8.5.
					TheCanvas.DrawResolution = p_res;
					TheCanvas.ToPreview(PreviewPrint);

					ValidPreview = true;
					}
				}
			return ValidPreview;
			}
/// <summary>
/// Unset the data
/// </summary>
		private void NoValue()
			{
			// Invalidation cascades. The value clears the Roth calculations and display, then the
			// graph and its display, then the output and its preview. Each flag guards its own
			// reset, so repeat calls are cheap, but QuoteDirty is set every time.
			QuoteDirty = true;
			if (ValidValue)
				{
				ValidValue = false;
				// View tracking
				ResolveViewTrack();
				// Graph Check
				NoRothMake();
				NoGraphMake();
				// Output Check
				NoOutput();
				}
			}
/// <summary>
/// Unset the calculations
/// </summary>
		private void NoRothMake()
			{
			QuoteDirty = true;
			if (ValidRothMake)
				{
				ValidRothMake = false;
				// Reset
				GraphIncomeBefore.Reset();
				GraphIncomeAfter.Reset();
				GraphBalanceBefore.Reset();
				GraphBalanceAfter.Reset();
				GraphTaxBefore.Reset();
				GraphTaxAfter.Reset();
				// Text
				TextBeforeGross.Text = string.Empty;
				TextBeforeDue.Text = string.Empty;
				TextBeforeInvest.Text = string.Empty;
				TextBeforePayment.Text = string.Empty;
				TextBeforeNet.Text = string.Empty;
				TextBeforeBalance.Text = string.Empty;
				TextAfterGross.Text = string.Empty;
				TextAfterDue.Text = string.Empty;
				TextAfterInvest.Text = string.Empty;
				TextAfterPayment.Text = string.Empty;
				TextAfterNet.Text = string.Empty;
				TextAfterBalance.Text = string.Empty;
				TextTotalCost.Text = string.Empty;
				TextTotalBenefit.Text = string.Empty;
				// Show
				NoRothShow();
				}
			}
/// <summary>
/// Unset the roth results
/// </summary>
		private void NoRothShow()
			{
			if (ValidRothShow)
				{
				ValidRothShow = false;
				// Above bar
				PictureBefore.Image = null;
				PictureAfter.Image = null;
				}
			}
/// <summary>
/// Unset the graph calculations
/// </summary>
		private void NoGraphMake()
			{
			QuoteDirty = true;
			if (ValidGraphMake)
				{
				ValidGraphMake = false;
				// Reset
				TheGraph.Reset();
				// Text
				LabelGraphText.Text = string.Empty;
				// Graph
				NoGraphShow();
				}
			}
/// <summary>
/// Unset the graph results
/// </summary>
		private void NoGraphShow()
			{
			if (ValidGraphShow)
				{
				ValidGraphShow = false;
				PictureGraph.Image = null;
				}
			}
/// <summary>
/// Unset the output
/// </summary>
		private void NoOutput()
			{
			QuoteDirty = true;
			if (ValidOutput)
				{
				ValidOutput = false;
				TheCanvas.Reset(string.Empty);
				// Preview
				NoPreview();
				}
			}
/// <summary>
/// Dispose the preview
/// </summary>
		private void NoPreview()
			{
			if (ValidPreview)
				{
				ValidPreview = false;
				PreviewPrint.Reset();
				}
			}
/// <summary>
/// Get the font size
/// </summary>
/// <returns></returns>
		private int GetFontSize()
			{
			return font_size;
			}
/// <summary>
/// Get the font scale factor for the size
/// </summary>
/// <param name="f_size"></param>
/// <returns></returns>
		private float GetFontFactor(int f_size)
			{
			return FontSize.Factor(f_size);
			}
/// <summary>
/// Handle a font size change
/// </summary>
/// <param name="f_size"></param>
		private void FontSizeChange(int f_size)
			{
			// Record for form change call backs
			font_size = f_size;
			// Update menu
			FontSizeMenu();
			ResolveSizer();
			Init.TokenSet("FontSize", font_size);
			}
/// <summary>
/// Update the font size menu
/// </summary>
		private void FontSizeMenu()
			{
			for (
				int max = MainViewSize.MenuItems.Count,
				i_m = 0; i_m < max; i_m++)
				{
				// Menu item positions match the font size index 0 to 4 set by the View Size
				// handlers.
				if (i_m == font_size)
					{
					MainViewSize.MenuItems[i_m].Checked = true;
					}
				else
					{
					MainViewSize.MenuItems[i_m].Checked = false;
					}
				}
			}
/// <summary>
/// Handle a sizer update and minimum form size
/// </summary>
		private void ResolveSizer()
			{
			float factor = GetFontFactor(GetFontSize());

			TheSizer.Update(factor);
			TheSizer.FormMin(factor);
			}
		}
	}
