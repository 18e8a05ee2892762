/*
 * CtrlTreeNode and CtrlTreeRoot form a plain model that the user of the control fills. CtrlTree
 * copies that model into a TreeView only when Resume rebuilds it. Each TreeNode's Tag points back
 * to its model node, which lets the check events find the node to test or update. Suspend and
 * Resume are meant to be paired around changes to Root.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// One node of a CtrlTree: text, tag, an optional tick box and its child nodes.
	/// </summary>
	public class CtrlTreeNode
	{
		/// <summary>
		/// Children are kept in the order they were added, and there is no removal.
		/// </summary>
		private ArrayList nodes = new ArrayList();

		public string MyText;
		public object Tag;
		/// <summary>
		/// 0 keeps the control's font; a positive value is a size in points.
		/// </summary>
		public int FontSize = 0;
		public bool IsExpanded = true;
		/// <summary>
		/// Every node shows a box, because the whole view has CheckBoxes on; this flag only decides
		/// whether the user may change it.
		/// </summary>
		public bool CheckBox = false;
		public bool IsChecked = false;

		public CtrlTreeNode(string text)
		{
			MyText = text;
		}

		public CtrlTreeNode(string text, object tag)
		{
			MyText = text;
			Tag = tag;
		}

		public int NodeCount
		{
			get { return nodes.Count; }
		}

		public CtrlTreeNode this[int index]
		{
			get { return (CtrlTreeNode)nodes[index]; }
		}

		public void NodeAdd(CtrlTreeNode node)
		{
			nodes.Add(node);
		}
	}

	/// <summary>
	/// The top level of a CtrlTree.
	/// </summary>
	public class CtrlTreeRoot
	{
		private ArrayList nodes = new ArrayList();

		public int NodeCount
		{
			get { return nodes.Count; }
		}

		public CtrlTreeNode this[int index]
		{
			get { return (CtrlTreeNode)nodes[index]; }
		}

		public void NodeAdd(CtrlTreeNode node)
		{
			nodes.Add(node);
		}

		public void NodeClear()
		{
			nodes.Clear();
		}
	}

	/// <summary>
	/// Tree of CtrlTreeNodes. Changes to Root show after Resume; ticks the user sets are written
	/// back to the nodes' IsChecked.
	/// </summary>
	public class CtrlTree : UserControl
	{
		private TreeView view;
		private CtrlTreeRoot root = new CtrlTreeRoot();
		/// <summary>
		/// Counts Suspend calls not yet matched by a Resume. Resume calls EndUpdate only while the
		/// count is positive, so a lone Resume just rebuilds.
		/// </summary>
		private int lock_draw = 0;

		public bool HideSelect = true;
		public bool TipActive = false;
		public Image ImageBackStretch;
		public Image ImageBackTile;
		public Image ImageForeStretch;
		public Image ImageForeTile;
		public CtrlTreeNode NodeSelected;
		public CtrlTreeNode NodeTracked;

		public CtrlTree()
		{
			view = new TreeView();
			view.Dock = DockStyle.Fill;
			view.CheckBoxes = true;
			view.AfterCheck += new TreeViewEventHandler(view_AfterCheck);
			view.BeforeCheck += new TreeViewCancelEventHandler(view_BeforeCheck);
			Controls.Add(view);
		}

		public CtrlTreeRoot Root
		{
			get { return root; }
		}

		public Color ColorOfBack
		{
			get { return view.BackColor; }
			set { view.BackColor = value; }
		}

		public Color ColorOfLine
		{
			get { return view.LineColor; }
			set { view.LineColor = value; }
		}

		public bool HotTracking
		{
			get { return view.HotTracking; }
			set { view.HotTracking = value; }
		}

		public bool ShowLines
		{
			get { return view.ShowLines; }
			set { view.ShowLines = value; view.ShowRootLines = value; }
		}

		public void Suspend()
		{
			lock_draw++;
			view.BeginUpdate();
		}

		/// <summary>
		/// Shows the nodes under Root as they are now.
		/// </summary>
		public void Resume()
		{
			// The view is rebuilt from scratch, so expansion comes from IsExpanded every time.
			// Ticks survive only because AfterCheck copied them into the model.
			view.Nodes.Clear();
			for (int i = 0; i < root.NodeCount; i++)
			{
				view.Nodes.Add(Build(root[i]));
			}
			if (lock_draw > 0)
			{
				lock_draw--;
				view.EndUpdate();
			}
		}

		private TreeNode Build(CtrlTreeNode node)
		{
			TreeNode t = new TreeNode(node.MyText);
			t.Tag = node;
			t.Checked = node.IsChecked;
			// A new Font is made on each build, in the control's font family.
			if (node.FontSize > 0) t.NodeFont = new Font(Font.FontFamily, node.FontSize, FontStyle.Regular, GraphicsUnit.Point);
			for (int i = 0; i < node.NodeCount; i++)
			{
				t.Nodes.Add(Build(node[i]));
			}
			if (node.IsExpanded) t.Expand();
			return t;
		}

		private void view_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// Changes made in code arrive with TreeViewAction.Unknown and pass, so only user ticks
			// are cancelled. Nodes whose Tag is not a CtrlTreeNode are never cancelled.
			CtrlTreeNode node = e.Node.Tag as CtrlTreeNode;
			// Only nodes with a tick box can be ticked.
			if (node != null && !node.CheckBox && e.Action != TreeViewAction.Unknown) e.Cancel = true;
		}

		private void view_AfterCheck(object sender, TreeViewEventArgs e)
		{
			CtrlTreeNode node = e.Node.Tag as CtrlTreeNode;
			// This runs only for changes that BeforeCheck let through. It stores the new state so
			// the next Resume shows it.
			if (node != null) node.IsChecked = e.Node.Checked;
		}
	}
}
