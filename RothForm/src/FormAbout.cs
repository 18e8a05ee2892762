/*
 * Builds an About dialog whose whole face is a bitmap loaded through ResLoad. The constructor
 * paints activation, expiration and update text onto that bitmap, may draw an expiry warning
 * bubble, sets the bitmap as the panel background and lays link labels over its lower right
 * corner. The Load handler then grows the form so the panel matches the bitmap, and a link click
 * opens whatever that link's Tag holds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using Library;

namespace RothForm
{
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel PanelLogo;
		private System.Windows.Forms.Button PushOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAbout(string rname,string a_code,string a_date_on,string a_date_off,string update,
			ArrayList comp_link)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// A missing file stops construction with an exception naming the path, before any
			// image is loaded.
			if(!File.Exists(rname))
			{
				throw new Exception("Cannot find file \""+rname+"\".");
			}
			ResLoad res=new ResLoad();
			Bitmap bmap=res.LoadImage(rname+"|About.BMP");

			Graphics g=Graphics.FromImage(bmap);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.InterpolationMode=InterpolationMode.HighQualityBilinear;
			g.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;
			Font font=new Font("Microsoft Sans Serif",13.0f,FontStyle.Regular,GraphicsUnit.Pixel);
			// Each line is drawn only when its value is non-empty, at fixed y positions of 4, 18
			// and 32, so an empty value leaves a gap rather than moving later lines up; a null
			// value throws here.
			if(a_code.Length>0)
			{
				g.DrawString("Activation Code:  "+a_code,font,Brushes.Black,8,4);
			}
			if(a_date_on.Length>0)
			{
				g.DrawString("Activation Date:  "+a_date_on,font,Brushes.Black,8,18);
			}
			if(a_date_off.Length>0)
			{
				g.DrawString("Expiration Date:  "+a_date_off,font,Brushes.Black,8,32);
				// If a_date_off does not parse as a date the exception is swallowed and only the
				// text is shown; a date already past also draws the bubble, since any date before
				// one month from today qualifies.
				try
				{
					DateTime exp_date=System.Convert.ToDateTime(a_date_off);
					// Display expiration warning within one month of the expiration date
					if(exp_date<DateTime.Today.AddMonths(1)) DrawWarnExpire(g,112,64);
				}
				catch{}
			}
			if(update.Length>0)
			{
				// The update text sits 26 pixels above the bitmap's bottom edge, for example at
				// y=274 on a 300-pixel-high image.
				g.DrawString(update,font,Brushes.Black,8,bmap.Size.Height-26);
			}
			font.Dispose();
			g.Dispose();
			// Font and Graphics are released before the bitmap is handed over; the bitmap itself
			// stays in use as the panel background.
			PanelLogo.BackgroundImage=bmap;


			//
			// Add company links
			//
			int link_count=comp_link.Count;
			if(link_count>0)
			{
				Size link_size=new Size(160,16);
				// Lower right corner
				Point link_loc=new Point(bmap.Size.Width-8-link_size.Width,bmap.Size.Height-8-link_size.Height);
				// Entries are walked from last to first while the slot moves up 16 pixels each
				// time, so the list's first entry ends up topmost and the last sits in the corner.
				for(int i=link_count;i>0;i--)
				{
					// Each entry must split into exactly two pieces, text and target, so a comma
					// inside either part throws.
					string[] args=comp_link[i-1].ToString().Split(new char[]{','});
					if(args.Length==2)
					{
						LinkLabel wlink=new LinkLabel();
						wlink.Name="LinkLabel"+i.ToString();
						wlink.TabIndex=i;
						wlink.Size=link_size;
						wlink.Location=link_loc;
						wlink.BackColor=Color.Transparent;
						// Left: Mono's LinkLabel draws centred text but places its link area twice as
						// far in, and shows only where the two meet.
						wlink.TextAlign=ContentAlignment.MiddleLeft;
						wlink.Text=args[0].Trim();
						// The trimmed target is kept in Tag and read back by
						// LinkLabel_LinkClicked.
						wlink.Tag=args[1].Trim();
						wlink.LinkClicked+=new LinkLabelLinkClickedEventHandler(LinkLabel_LinkClicked);
						PanelLogo.Controls.Add(wlink);
						link_loc.Y-=link_size.Height;
					}
					else throw new Exception("Invalid link definition.");
				}
			}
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
			this.PanelLogo = new System.Windows.Forms.Panel();
			this.PushOK = new System.Windows.Forms.Button();
			this.PanelLogo.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelLogo
			// 
			this.PanelLogo.Anchor = ((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right);
			this.PanelLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PanelLogo.Controls.Add(this.PushOK);
			this.PanelLogo.Location = new System.Drawing.Point(4, 4);
			this.PanelLogo.Name = "PanelLogo";
			this.PanelLogo.Size = new System.Drawing.Size(188, 60);
			this.PanelLogo.TabIndex = 0;
			// 
			// PushOK
			// 
			this.PushOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(114, 8);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(64, 24);
			this.PushOK.TabIndex = 0;
			this.PushOK.Text = "OK";
			// 
			// FormAbout
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(194, 68);
			this.ControlBox = false;
			this.Controls.Add(this.PanelLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.FormAbout_Load);
			this.PanelLogo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormAbout_Load(object sender, System.EventArgs e)
		{
			// Mono gives a form without a control box its caption only when the window is made,
			// and takes the caption's height from the client area: the panel is fitted to it first.
			PanelLogo.Size=ClientSize-new Size(2*PanelLogo.Left,2*PanelLogo.Top);
			// Add decorations to size
			Size frmsize=Size;
			// The form grows by the gap between image and panel so the panel, anchored on all
			// sides, stretches to the bitmap's size: a 188x60 panel and a 400x300 image add 212 by
			// 240 to the form.
			int wdth=PanelLogo.BackgroundImage.Width - PanelLogo.Width;
			int hght=PanelLogo.BackgroundImage.Height - PanelLogo.Height;
			frmsize.Width+=wdth;
			frmsize.Height+=hght;
			Size=frmsize;
			// Recentred because the size changed after the form was placed.
			CenterToParent();
		}

		private void LinkLabel_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
		{
			// The Tag string from the constructor goes directly to Process.Start as the file name
			// to open.
			System.Diagnostics.Process.Start((string)(sender as LinkLabel).Tag);
			e.Link.Visited=true;
		}

		/// <summary>
		/// Draws a rounded 164x52 callout with its top-left at (x,y), a shadow offset 6 pixels down
		/// and right, and three lines of text; at (112,64) the box spans x 112 to 276 and y 64 to
		/// 116, with the beak tip at (134,48).
		/// </summary>
		private void DrawWarnExpire(Graphics g,int x,int y)
		{
			Font font=new Font("Microsoft Sans Serif",11.0f,FontStyle.Regular,GraphicsUnit.Pixel);
			int wdth=164;
			int hght=52;
			int beak_size=16;
			int beak_insert=6;
			int edge_pixs=6;
			// Make a path for the warning box
			GraphicsPath ppath=new GraphicsPath();
			ppath.StartFigure();
			// Corners are quarter arcs of radius 6; the beak rises from the top edge at x+22 to
			// y-16 and slopes back to the edge at x+30, and the path joins each segment to the
			// next with straight edges.
			ppath.AddArc(x,y,beak_insert*2,beak_insert*2,180,90);
			ppath.AddLine(x+beak_insert+beak_size,y,x+beak_insert+beak_size,y-beak_size);
			ppath.AddLine(x+beak_insert+beak_size,y-beak_size,x+beak_insert+beak_size+beak_size/2,y);
			ppath.AddArc(x+wdth-beak_insert*2,y,beak_insert*2,beak_insert*2,270,90);
			ppath.AddArc(x+wdth-beak_insert*2,y+hght-beak_insert*2,beak_insert*2,beak_insert*2,0,90);
			ppath.AddArc(x,y+hght-beak_insert*2,beak_insert*2,beak_insert*2,90,90);
			ppath.CloseFigure();
			// Fill shadow path
			Matrix mat=new Matrix();
			Brush spab=new SolidBrush(Color.FromArgb(64,0,0,0));
			mat.Reset();
			// The same path is shifted by +6,+6 for the shadow and shifted back before the real
			// fill, so the shadow shows only beyond the right and bottom edges.
			mat.Translate(edge_pixs,edge_pixs);
			ppath.Transform(mat);
			g.FillPath(spab,ppath);
			// Fill and draw path
			mat.Reset();
			mat.Translate(-edge_pixs,-edge_pixs);
			ppath.Transform(mat);
			spab.Dispose();
			Pen ppen=new Pen(Color.FromKnownColor(KnownColor.InfoText));
			Brush pbrush=new SolidBrush(Color.FromKnownColor(KnownColor.Info));
			g.FillPath(pbrush,ppath);
			g.DrawPath(ppen,ppath);
			pbrush.Dispose();
			ppen.Dispose();
			// Draw text in bubble
			string[] lines=new string[]
				{
					"The expiration date is near.",
					"Don't let your software expire.",
					"Click the order link below."
				};
			Brush tbrush=new SolidBrush(Color.FromKnownColor(KnownColor.InfoText));
			foreach(string wline in lines)
			{
				int wx=x+8;
				// Line y steps by font.Height from y+6; IndexOf yields each line's position
				// because the three strings differ.
				int wy=y+6+(Array.IndexOf(lines,wline))*font.Height;
				g.DrawString(wline,font,tbrush,wx,wy);
			}
			tbrush.Dispose();
			font.Dispose();
		}
	}
}
