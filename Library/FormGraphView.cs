/*
 * TheGraph must be set before the form is shown, and it stores the graph's layout string so a
 * non-OK close can put it back. Every resize or drop draws a new image at the picture box's size
 * and disposes the previous one. A mouse press picks the title or the legend to drag, and the
 * release stores the new position as fractions of the picture size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Shows a graph at the size of the window. The title and the legend can be dragged to a new
	/// place: the graph's layout is changed in place and OK keeps it; Cancel puts it back.
	/// </summary>
	public class FormGraphView : Form
	{
		private PictureBox PictureGraph;
		private Label LabelHint;
		private Button PushOK;
		private Button PushCancel;
		private Panel PanelButtons;

		private string IName = "FormGraphView.Init";
		private Graph the_graph;
		private string layout_in;
		private int drag = 0;	// 0 none, 1 title, 2 legend

		public InitFile Init;

		public FormGraphView()
		{
			InitializeComponent();
			Init = new InitFile();
		}

		private void InitializeComponent()
		{
			PictureGraph = new PictureBox();
			LabelHint = new Label();
			PushOK = new Button();
			PushCancel = new Button();
			PanelButtons = new Panel();
			SuspendLayout();
			PictureGraph.Dock = DockStyle.Fill;
			PictureGraph.Name = "PictureGraph";
			PictureGraph.SizeMode = PictureBoxSizeMode.Normal;
			PictureGraph.MouseDown += new MouseEventHandler(PictureGraph_MouseDown);
			PictureGraph.MouseUp += new MouseEventHandler(PictureGraph_MouseUp);
			PictureGraph.SizeChanged += new EventHandler(PictureGraph_SizeChanged);
			PanelButtons.Dock = DockStyle.Bottom;
			PanelButtons.Height = 40;
			PanelButtons.Controls.Add(PushOK);
			PanelButtons.Controls.Add(PushCancel);
			PanelButtons.Controls.Add(LabelHint);
			PushOK.Text = "OK";
			PushOK.Name = "PushOK";
			PushOK.Location = new Point(8, 8);
			PushOK.Size = new Size(75, 24);
			PushOK.TabIndex = 0;
			PushOK.DialogResult = DialogResult.OK;
			PushCancel.Text = "Cancel";
			PushCancel.Name = "PushCancel";
			PushCancel.Location = new Point(88, 8);
			PushCancel.Size = new Size(75, 24);
			PushCancel.TabIndex = 1;
			PushCancel.DialogResult = DialogResult.Cancel;
			LabelHint.Text = "Drag the title or the legend to move it.";
			LabelHint.Location = new Point(176, 12);
			LabelHint.AutoSize = true;
			AcceptButton = PushOK;
			CancelButton = PushCancel;
			ClientSize = new Size(640, 480);
			MinimumSize = new Size(320, 240);
			Controls.Add(PictureGraph);
			Controls.Add(PanelButtons);
			Font = new Font("Microsoft Sans Serif", 8.25F);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Name = "FormGraphView";
			Text = "Graph";
			Load += new EventHandler(FormGraphView_Load);
			Closing += new System.ComponentModel.CancelEventHandler(FormGraphView_Closing);
			ResumeLayout(false);
		}

		public Graph TheGraph
		{
			set
			{
				the_graph = value;
				// The layout is taken at assignment, so any moves made while the form is open are
				// undone by writing this string back.
				layout_in = value.Layout;
			}
		}

		private void Redraw()
		{
			if (the_graph == null) return;
			Size s = PictureGraph.ClientSize;
			// Below 16 pixels in either direction no image is drawn, and the previous one stays.
			if (s.Width < 16 || s.Height < 16) return;
			Image old = PictureGraph.Image;
			PictureGraph.Image = the_graph.Draw(s.Width, s.Height);
			if (old != null) old.Dispose();
		}

		private void PictureGraph_MouseDown(object sender, MouseEventArgs e)
		{
			if (the_graph == null || e.Button != MouseButtons.Left) return;
			Size s = PictureGraph.ClientSize;
			// For example, a click at (320, 120) in a 640 by 480 box gives (0.5, 0.25). With the
			// title at (0.5, 0.1) and the legend at (0.9, 0.8), the distances are 0.15 and 0.95,
			// so the title is picked. A tie also picks the title.
			float fx = (float)e.X / s.Width;
			float fy = (float)e.Y / s.Height;
			// The nearer of the two anchor points is picked up.
			float d_title = Math.Abs(fx - the_graph.TitleX) + Math.Abs(fy - the_graph.TitleY);
			float d_legend = Math.Abs(fx - the_graph.LegendX) + Math.Abs(fy - the_graph.LegendY);
			drag = (d_title <= d_legend) ? 1 : 2;
			PictureGraph.Cursor = Cursors.SizeAll;
		}

		private void PictureGraph_MouseUp(object sender, MouseEventArgs e)
		{
			if (drag == 0) return;
			Size s = PictureGraph.ClientSize;
			// Clamped so that a release outside the picture lands on its edge.
			float fx = Math.Max(0f, Math.Min(1f, (float)e.X / s.Width));
			float fy = Math.Max(0f, Math.Min(1f, (float)e.Y / s.Height));
			if (drag == 1)
			{
				the_graph.TitleX = fx;
				the_graph.TitleY = fy;
			}
			else
			{
				the_graph.LegendX = fx;
				the_graph.LegendY = fy;
			}
			drag = 0;
			PictureGraph.Cursor = Cursors.Default;
			Redraw();
		}

		private void PictureGraph_SizeChanged(object sender, EventArgs e)
		{
			Redraw();
		}

		private void FormGraphView_Load(object sender, EventArgs e)
		{
			Init.FileLoad(IName);
			Init.FormLoad(this);
			Redraw();
		}

		private void FormGraphView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close other than OK restores the layout, including the window's close box.
			if (DialogResult != DialogResult.OK && the_graph != null)
			{
				the_graph.Layout = layout_in;
			}
			Init.FormSave(this);
			Init.FileSave(IName);
		}
	}
}
