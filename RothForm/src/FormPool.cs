/*
 * Shows the pool items in a tree, one top-level node per company and one checkbox node per
 * product, and writes the checkbox states back on OK. Load sizes the form, restores its saved
 * settings from the init file named by IName, then builds the tree from TheList. Closing copies
 * the checks into each PoolItem.Select only when DialogResult is OK, and saves the form settings
 * either way.
 */
namespace RothForm {
using Library;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class FormPool : Form {
	private System.Windows.Forms.Panel PanelPush;
	private System.Windows.Forms.Button PushCancel;
	private System.Windows.Forms.Button PushOK;
	private CtrlTree TreePool;
	private string IName;
	public InitFile Init;
	private Sizer TheSizer;
	private float GrowRate;
	private PoolList TheList;
	private System.ComponentModel.Container components = null;

	public FormPool(float grow_rate, PoolList pool_list) {
		InitializeComponent();
		IName = "FormPool.Init";
		Init = new InitFile();
		TheSizer = new Sizer(this);
		GrowRate = grow_rate;
		TheList = pool_list;
	}

	protected override void Dispose(bool disposing) {
		if(disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void InitializeComponent() {
		this.PanelPush = new System.Windows.Forms.Panel();
		this.PushCancel = new System.Windows.Forms.Button();
		this.PushOK = new System.Windows.Forms.Button();
		this.TreePool = new Library.CtrlTree();
		this.PanelPush.SuspendLayout();
		this.SuspendLayout();
		//
		// PanelPush
		//
		this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.PanelPush.Controls.Add(this.PushCancel);
		this.PanelPush.Controls.Add(this.PushOK);
		this.PanelPush.Location = new System.Drawing.Point(74, 272);
		this.PanelPush.Name = "PanelPush";
		this.PanelPush.Size = new System.Drawing.Size(144, 32);
		this.PanelPush.TabIndex = 1;
		//
		// PushCancel
		//
		this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.PushCancel.Location = new System.Drawing.Point(76, 4);
		this.PushCancel.Name = "PushCancel";
		this.PushCancel.Size = new System.Drawing.Size(64, 24);
		this.PushCancel.TabIndex = 1;
		this.PushCancel.Text = "Cancel";
		//
		// PushOK
		//
		this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.PushOK.Location = new System.Drawing.Point(4, 4);
		this.PushOK.Name = "PushOK";
		this.PushOK.Size = new System.Drawing.Size(64, 24);
		this.PushOK.TabIndex = 0;
		this.PushOK.Text = "OK";
		//
		// TreePool
		//
		this.TreePool.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
		this.TreePool.ColorOfBack = System.Drawing.SystemColors.Window;
		this.TreePool.ColorOfLine = System.Drawing.SystemColors.GrayText;
		this.TreePool.HideSelect = true;
		this.TreePool.HotTracking = false;
		this.TreePool.ImageBackStretch = null;
		this.TreePool.ImageBackTile = null;
		this.TreePool.ImageForeStretch = null;
		this.TreePool.ImageForeTile = null;
		this.TreePool.Location = new System.Drawing.Point(4, 4);
		this.TreePool.Name = "TreePool";
		this.TreePool.NodeSelected = null;
		this.TreePool.NodeTracked = null;
		this.TreePool.ShowLines = false;
		this.TreePool.Size = new System.Drawing.Size(284, 264);
		this.TreePool.TabIndex = 0;
		this.TreePool.TabStop = false;
		this.TreePool.TipActive = false;
		//
		// FormPool
		//
		this.AcceptButton = this.PushOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.PushCancel;
		this.ClientSize = new System.Drawing.Size(292, 306);
		this.ControlBox = false;
		this.Controls.Add(this.TreePool);
		this.Controls.Add(this.PanelPush);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(300, 300);
		this.Name = "FormPool";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Product Pool";
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPool_Closing);
		this.Load += new System.EventHandler(this.FormPool_Load);
		this.PanelPush.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion

	private void FormPool_Load(object sender, System.EventArgs e) {
		// sizer
		TheSizer.Update(GrowRate);
		TheSizer.FormMin(GrowRate);
		// init
		Init.FileLoad(IName);
		Init.FormLoad(this);
		// The tree is rebuilt from TheList on every load, after FormLoad has restored the saved
		// form settings.
		FillTree();
	}

	private void FormPool_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
		if(DialogResult == DialogResult.OK) {
			CtrlTreeRoot root = TreePool.Root;
			for(int company=0; company<root.NodeCount; company++) {
				CtrlTreeNode company_node = root[company];
				for(int product=0; product<company_node.NodeCount; product++) {
					CtrlTreeNode product_node = company_node[product];
					// This cast holds because FillTree stores a PoolItem as the Tag of every
					// product node, so the loops assume the two-level shape it builds.
					PoolItem pool_item = (PoolItem)product_node.Tag;
					pool_item.Select = product_node.IsChecked;
				}
			}
		}
		// init
		Init.FormSave(this);
		Init.FileSave(IName);
	}

	private void FillTree() {
		TreePool.Suspend();
		// remove stale nodes
		CtrlTreeRoot root = TreePool.Root;
		root.NodeClear();
		CtrlTreeNode node_company = null;
		for(int i=0; i<TheList.Count; i++) {
			PoolItem poolitem = TheList[i];
			string company_name = poolitem.CompanyName;
			string product_name = poolitem.ProductName;
			bool select = poolitem.Select;
			// A new company node starts whenever the name differs, ignoring case, from the
			// previous item's, so grouping follows list order: items for companies A, B, A give
			// three company nodes A, B, A.
			if(node_company == null || string.Compare(node_company.MyText,company_name,true) != 0) {
				node_company = new CtrlTreeNode(company_name);
				node_company.FontSize = 14;
				node_company.IsExpanded = false;
				root.NodeAdd(node_company);
			}
			CtrlTreeNode node_product = new CtrlTreeNode(product_name,poolitem);
			node_product.CheckBox = true;
			node_product.IsChecked = select;
			node_company.NodeAdd(node_product);
		}
		TreePool.Resume();
	}
}
}
