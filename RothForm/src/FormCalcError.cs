/*
 * Shows a warning dialog with a message and a public checkbox offering a reduced conversion
 * amount. On Load it sizes itself through Sizer with the given grow rate and then restores saved
 * form state from the file named by IName. On Closing it saves that state back unless closing was
 * cancelled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Library;

namespace RothForm
{
	public class FormCalcError : System.Windows.Forms.Form
	{
		private string IName;
		public InitFile Init;
		private Sizer TheSizer;
		private float GrowRate;

		private System.Windows.Forms.Button PushOK;
		public System.Windows.Forms.CheckBox CheckReduce;
		private System.Windows.Forms.PictureBox PictureIcon;
		private System.Windows.Forms.Label LabelText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormCalcError(float grow_rate,string the_text,decimal the_answer)
		{
			InitializeComponent();
			IName="FormCalcError.Init";
			Init=new InitFile();
			TheSizer=new Sizer(this);
			GrowRate=grow_rate;
			LabelText.Text=the_text;
			// the_answer is formatted by TextForm.SetDollar with a second argument of 0.
			CheckReduce.Text= "Reduce the conversion amount to "+TextForm.SetDollar(the_answer,0);
			PictureIcon.Image=System.Drawing.SystemIcons.Warning.ToBitmap();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PushOK = new System.Windows.Forms.Button();
			this.LabelText = new System.Windows.Forms.Label();
			this.CheckReduce = new System.Windows.Forms.CheckBox();
			this.PictureIcon = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// PushOK
			// 
			this.PushOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(140, 80);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(64, 24);
			this.PushOK.TabIndex = 2;
			this.PushOK.Text = "OK";
			// 
			// LabelText
			// 
			this.LabelText.Location = new System.Drawing.Point(44, 8);
			this.LabelText.Name = "LabelText";
			this.LabelText.Size = new System.Drawing.Size(300, 32);
			this.LabelText.TabIndex = 0;
			this.LabelText.Text = "Insufficent retirement account funds to cover additional tax liability of $xxx,xx" +
				"x in year xxxx ($xxx,xxx available)";
			// 
			// CheckReduce
			// 
			this.CheckReduce.Location = new System.Drawing.Point(44, 52);
			this.CheckReduce.Name = "CheckReduce";
			this.CheckReduce.Size = new System.Drawing.Size(296, 16);
			this.CheckReduce.TabIndex = 1;
			this.CheckReduce.Text = "Reduce the conversion amount to $x,xxx,xxx";
			// 
			// PictureIcon
			// 
			this.PictureIcon.Location = new System.Drawing.Point(8, 8);
			this.PictureIcon.Name = "PictureIcon";
			this.PictureIcon.Size = new System.Drawing.Size(32, 32);
			this.PictureIcon.TabIndex = 5;
			this.PictureIcon.TabStop = false;
			// 
			// FormCalcError
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(350, 108);
			this.ControlBox = false;
			this.Controls.Add(this.PictureIcon);
			this.Controls.Add(this.CheckReduce);
			this.Controls.Add(this.LabelText);
			this.Controls.Add(this.PushOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCalcError";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Error";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormCalcError_Closing);
			this.Load += new System.EventHandler(this.FormCalcError_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Re-size the window and restore last application state
		/// </summary>
		private void FormCalcError_Load(object sender, System.EventArgs e)
		{
			// Sizing runs before the state restore, so whatever Init.FormLoad restores is applied
			// on top of the size Sizer set.
			TheSizer.Update(GrowRate);
			TheSizer.FormSize(GrowRate);
			// Restore form state
			Init.FileLoad(IName);
			Init.FormLoad(this);
		}

		/// <summary>
		/// Save application state on exit.
		/// </summary>
		private void FormCalcError_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A cancelled close saves nothing; otherwise FormSave runs before FileSave, the
			// reverse of the load order.
			if(!e.Cancel)
			{
				Init.FormSave(this);
				Init.FileSave(IName);
			}
		}
	}
}
