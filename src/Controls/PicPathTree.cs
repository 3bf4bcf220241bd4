using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace PhotoCenter.Controls
   {
   public partial class PicPathTree : UserControl
      {
      private HasChangedEventHandler hasChangedHandler;
      private IsSavedEventHandler savedHandler;
      private bool hasChanged;
      public bool HasChanged { get { return hasChanged; } }

      public event HasChangedEventHandler OnHasChanged
         {
         add { hasChangedHandler += value; }
				 remove { hasChangedHandler -= value; }
         }

	  public event IsSavedEventHandler OnSaved
		  {
		  add {savedHandler += value;}
		  remove { savedHandler -= value; }
		  }

      public PicPathTree()
         {
         InitializeComponent();
         }

		 private string GetVolumeLabel(string strDriveLetter)
			 {
			 // Always empty, so a drive caption is the drive string plus a trailing space.
			 return "";
			 }

		string dirsstring = string.Empty;
		List<string> dirslist = new List<string>();

		/// <summary>
		/// Overwrites the file with one line per topmost checked node. Checked descendants of a
		/// checked node are not written separately.
		/// </summary>
		public void SaveDirPaths()
				{
				FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
				string exepath = fi.Directory.ToString();


				using (StreamWriter SW = File.CreateText(exepath + "\\Photopaths.txt"))
					{
					GetNodes(treeList1.Nodes, SW);
					}

				hasChanged = false;
				if (savedHandler != null)
					savedHandler(this);
				}

		 [DllImport("kernel32.dll")]
		 static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize, ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);


		public static bool IsDesignMode
			{
			get
				{
				// Design mode is detected by the host process name, not by the control's
				// DesignMode property.
				return Process.GetCurrentProcess().ProcessName == "devenv";
				}
			}

		private void PathTree_Load(object sender, EventArgs e)
			{
			if (!IsDesignMode)
				{
				FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
				string exepath = fi.Directory.ToString();

				// A fresh install has no Photopaths.txt yet; the drives are listed either way.
				if (File.Exists(exepath + "\\Photopaths.txt"))
				using (StreamReader SR = File.OpenText(exepath + "\\Photopaths.txt"))
					{
					string line = SR.ReadLine();
					while (line != null)
						{
						dirslist.Add(line.ToLower());
						// Each saved path is lowercased, stripped to a-z, 0-9 and _, and prefixed
						// with £££. For example, "C:\Photos\2010" adds "£££cphotos2010".
						dirsstring = dirsstring + "£££" + Regex.Replace(line.ToLower(), "[^a-z0-9_]", "");
						line = SR.ReadLine();
						}
					}
				InitDrives(); //load all of the drives to the tree
				}
			}

		private bool IsFile(DirectoryInfo info)
			{
			return ((info.Attributes & FileAttributes.Directory) == 0);
			}

		private bool IsDrive(string val)
			{
			string[] drives = Directory.GetLogicalDrives();
			foreach (string drive in drives)
				{
				if (drive.Equals(val))
					return true;
				}
			return false;
			}

		private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
			{
			// Image indexes are 0 for unchecked, 1 for checked and anything else for
			// indeterminate, matching the three images in imageList2.
			CheckState state = (CheckState)e.Node.GetValue("Checked");
			if (state == CheckState.Unchecked)
				e.NodeImageIndex = 0;
			else
				if (state == CheckState.Checked)
					e.NodeImageIndex = 1;
				else
					e.NodeImageIndex = 2;
			}


		/// <summary>
		/// Unchecked or indeterminate becomes checked, and checked becomes unchecked. Children,
		/// then ancestors, change inside one Begin/EndUpdate.
		/// </summary>
		private void SetCheckedNode(TreeListNode node)
			{
			CheckState state = (CheckState)node.GetValue("Checked");
			if (state == CheckState.Indeterminate || state == CheckState.Unchecked)
				state = CheckState.Checked;
			else
				state = CheckState.Unchecked;
			treeList1.FocusedNode = node;
			treeList1.BeginUpdate();
			node["Checked"] = state;
			SetCheckedChildNodes(node, state);
			SetCheckedParentNodes(node, state);
			treeList1.EndUpdate();
			}

		private void SetCheckedChildNodes(TreeListNode node, CheckState check)
			{
			// Only children already loaded change. Unloaded ones take the parent's state later in
			// InitFolders.
			for (int i = 0; i < node.Nodes.Count; i++)
				{
				node.Nodes[i]["Checked"] = check;
				SetCheckedChildNodes(node.Nodes[i], check);
				}
			}

		private void SetCheckedParentNodes(TreeListNode node, CheckState check)
			{
			if (node.ParentNode != null)
				{
				// The parent turns indeterminate if any sibling differs from check, otherwise it
				// takes check. The recursion passes the original check upward, not the parent's
				// new state.
				bool differs = false;
				for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
					{
					if (!check.Equals(node.ParentNode.Nodes[i]["Checked"]))
						{
						differs = true;
						break;
						}
					}
				node.ParentNode["Checked"] = differs ? CheckState.Indeterminate : check;
				SetCheckedParentNodes(node.ParentNode, check);
				}
			}

		private void treeList1_KeyDown(object sender, KeyEventArgs e)
			{
			if (e.KeyData == Keys.Space)
				{
				SetCheckedNode(treeList1.FocusedNode);

				hasChanged = true;
				if (hasChangedHandler != null)
					hasChangedHandler(this);
				}
			}

		private void treeList1_MouseDown(object sender, MouseEventArgs e)
			{
			if (e.Button == MouseButtons.Left)
				{
				TreeListHitInfo hInfo = treeList1.CalcHitInfo(new Point(e.X, e.Y));
				if (hInfo.HitInfoType == HitInfoType.StateImage)
					{
					SetCheckedNode(hInfo.Node);

					hasChanged = true;
					if (hasChangedHandler != null)
						hasChangedHandler(this);
					}
				}
			}

		private void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
			{
			if (e.Node.Level == 0)
				e.NodeImageIndex = 3;
			else
				e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
			}

		private void GetNodes(TreeListNodes nodes, StreamWriter SW)
			{
			if (nodes == null) return;
			for (int i = 0; i < nodes.Count; i++)
				{
				TreeListNode node = nodes[i];
				CheckState check = (CheckState)node["Checked"];
				// A checked node ends the descent, so its subtree is covered by its own line.
				if (check == CheckState.Checked)
					SW.WriteLine((string)node["Folder"]);
				else
					{
					// A folder never opened that holds saved entries reads its children as opening it would.
					if (check == CheckState.Indeterminate && node.Tag != null)
						{
						InitFolders((string)node["Folder"], node, check);
						node.Tag = null;
						}
					GetNodes(node.Nodes, SW);
					}
				}
			}

		private void treeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
			{
			// Tag true marks children not yet read. Clearing it makes each node load its children
			// once.
			if (e.Node.Tag != null) //if the node has not been expanded before then
				{
				Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				InitFolders(e.Node.GetDisplayText("Folder"), e.Node, (CheckState)e.Node.GetValue("Checked"));
				e.Node.Tag = null; //set the tag of the node to null
				Cursor.Current = currentCursor;
				}
			}

		/// <summary>
		/// InitFolders
		/// </summary>
		/// <param name="path">The path to the items in the Node.</param>
		/// <param name="pNode">Parent Node for the Items.</param>
		/// <param name="check">If the Item is Logical Drive, the check param should not be assigned, otherwise the check param should get the check state value of the parent node. </param>
		private void InitFolders(string path, TreeListNode pNode, CheckState check)
			{
			// Children inherit only Checked. An indeterminate or unchecked parent gives Unchecked
			// unless a saved entry matches.
			CheckState chk = check == CheckState.Checked ? check : CheckState.Unchecked;
			//begin unbound mode that helps a lot
			//while you populate tree, e.g turn off events
			treeList1.BeginUnboundLoad();
			try
				{
				string[] dirs = Directory.GetDirectories(path);
				foreach (string dir in dirs)
					{
					// Thumbnail cache folders never appear in the tree.
					if (dir.ToLower().Contains("\\digithumbs")) continue;
					try
						{
						if (dirsstring.Length > 0)
							{
							chk = check == CheckState.Checked ? check : CheckState.Unchecked;
							if (chk != CheckState.Checked)
								{
								string replacedDir = Regex.Replace(dir.ToLower(), "[^a-z0-9_]", "");
								// As in InitDrives there is no end anchor, so a folder above a
								// saved entry matches too. The stripped text holds no regex
								// metacharacters. A match is Checked if the exact lowercase path
								// was saved, otherwise Indeterminate.
								if (Regex.IsMatch(dirsstring, "£££" + replacedDir))
									{
									chk = CheckState.Indeterminate;
									if (dirslist.Contains(dir.ToLower()))
										chk = CheckState.Checked;
									}
								}
							}
						DirectoryInfo drInfo = new DirectoryInfo(dir);
						// Column order is Name, Folder, Checked, as in the designer.
						TreeListNode node = treeList1.AppendNode(new object[] { drInfo.Name, dir, chk }, pNode);
						node.HasChildren = HasChildrens(dir);
						if (node.HasChildren) node.Tag = true; //assign at the tag that indicate not read child
						}
					catch
						{
						}
					}
				}
			catch { }
			//when you finish, terminate unbound mode
			treeList1.EndUnboundLoad();
			}

		/// <summary>
		/// InitDrives Fills the tree view with all of the Logical Drives in the computer.
		/// </summary>
		private void InitDrives()
			{
			CheckState chk = CheckState.Unchecked;
			//begin unbound mode that helps a lot
			//while you populate tree, e.g turn off events
			treeList1.BeginUnboundLoad();
			try
				{
				string[] drives = Directory.GetLogicalDrives();
				foreach (string drive in drives)
					{
					if (dirsstring.Length > 0)
						{
						chk = CheckState.Unchecked;
						string cleanDrive = Regex.Replace(drive.ToLower(), "[^a-z0-9_]", "");
						// There is no end anchor, so any entry on the drive marks it. For example,
						// "c:\" strips to "c", which matches "£££cphotos2010" and gives
						// Indeterminate.
						if (Regex.IsMatch(dirsstring, "£££" + cleanDrive))
							{
							chk = CheckState.Indeterminate;
							if (dirslist.Contains(drive.ToLower()))
								chk = CheckState.Checked;
							}
						}
					TreeListNode node = treeList1.AppendNode(new object[] { drive + " " + GetVolumeLabel(drive), drive, chk }, null);
					// Drives are marked expandable without probing, so an empty or unready drive
					// expands to nothing.
					node.HasChildren = true;
					node.Tag = true; //assign at the tag that indicate not read child
					}
				}
			catch { }
			//when you finish, terminate unbound mode
			treeList1.EndUnboundLoad();
			}

		private bool HasChildrens(string path)
			{
			string[] dirs = Directory.GetDirectories(path);
			// A folder whose only subfolder is a digithumbs folder counts as having no children.
			if (dirs.Length == 1 && dirs[0].ToLower().Contains("\\digithumbs")) { return false; }
			if (dirs.Length > 0) { return true; }
			return false;
			}
      }
   }
