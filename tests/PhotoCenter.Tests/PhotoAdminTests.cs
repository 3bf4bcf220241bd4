/*
 * Tests the photo folder admin screen by building it with Program.CreateAdminWindow, showing it
 * and pumping pending messages before finding its TreeView. Each test first writes Photopaths.txt
 * through TestFolder, because the tree reads that file when it opens. Folders are reached by
 * expanding nodes one path segment at a time. A Space key press is sent to the selected node, and
 * each node's check state is judged from its StateImageIndex.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PhotoCenterExample;
using Xunit;

namespace PhotoCenter.Tests
{
    /// <summary>The admin page as the example's admin screen opens it; the tree is read as shown.</summary>
    public class PhotoAdminTests
    {
        /// <summary>
        /// The StateImageIndex values the tests expect for each check state, so every assertion
        /// checks the image the node shows and not TreeNode.Checked.
        /// </summary>
        private const int Unchecked = 0, Checked = 1, Indeterminate = 2;

        private static Form Open()
        {
            Form window = Program.CreateAdminWindow();
            window.Show();
            // Runs queued window messages after Show, so work the window posts while it opens is
            // done before a test reads the tree.
            Application.DoEvents();
            return window;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            // Checks direct children first, then searches each child's subtree in order, and
            // returns null when nothing matches; with a panel holding a TreeView, that tree is
            // found one level down.
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(found => found != null);
        }

        /// <summary>Expands the drive and each folder down to the given one, and returns its node.</summary>
        private static TreeNode Expand(TreeView tree, string folder)
        {
            // Starts at the first root node. Each node is expanded before its children are
            // searched, so children that appear on expand are present; segments left empty by
            // Split, such as one after a trailing separator, are dropped, and Single throws unless
            // exactly one child's Text matches.
            TreeNode node = tree.Nodes[0];
            node.Expand();
            foreach (string name in folder.Split(Path.DirectorySeparatorChar).Where(name => name.Length > 0))
            {
                node = node.Nodes.Cast<TreeNode>().Single(child => child.Text == name);
                node.Expand();
            }
            return node;
        }

        private static void PressSpace(TreeView tree, TreeNode node)
        {
            tree.SelectedNode = node;
            // OnKeyDown is protected, so it is reached through reflection; Invoke dispatches
            // virtually, so TreeView's override and any KeyDown handlers run for the selected
            // node.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new KeyEventArgs(Keys.Space) });
        }

        /// <summary>
        /// Only beach is saved: it must show checked, its sibling city unchecked, and each ancestor
        /// up to the root indeterminate.
        /// </summary>
        [Fact]
        public void ReopeningShowsTheSavedFolderCheckedAndItsParentsIndeterminate()
        {
            using (TestFolder test = new TestFolder())
            {
                string saved = test.Folder(Path.Combine("holiday", "beach"));
                test.Folder(Path.Combine("holiday", "city"));
                test.SavePaths(saved);
                using (Form window = Open())
                {
                    TreeView tree = Find<TreeView>(window);
                    TreeNode beach = Expand(tree, saved);

                    Assert.Equal(Checked, beach.StateImageIndex);
                    Assert.Equal(Unchecked, beach.Parent.Nodes.Cast<TreeNode>().Single(node => node.Text == "city").StateImageIndex);
                    for (TreeNode parent = beach.Parent; parent != null; parent = parent.Parent)
                        Assert.Equal(Indeterminate, parent.StateImageIndex);
                }
            }
        }

        /// <summary>
        /// work\2009 is saved but its node is never expanded, so the saved file must keep it even
        /// though it never appears in the tree.
        /// </summary>
        [Fact]
        public void TickingSpreadsToChildrenAndParentsAndApplySavesTheTopmostTickedFoldersAndKeepsSavedOnesNeverOpened()
        {
            using (TestFolder test = new TestFolder())
            {
                string holiday = test.Folder("holiday");
                test.Folder(Path.Combine("holiday", "beach"));
                string family = test.Folder("family");
                string neverOpened = test.Folder(Path.Combine("work", "2009"));
                test.SavePaths(neverOpened);
                using (Form window = Open())
                {
                    TreeView tree = Find<TreeView>(window);
                    // Searches all descendants for the control with this name; Single throws
                    // unless exactly one is found. Apply stays disabled until something is ticked.
                    Button apply = (Button)window.Controls.Find("simpleButton1", true).Single();
                    Assert.False(apply.Enabled);

                    TreeNode holidayNode = Expand(tree, holiday);
                    PressSpace(tree, holidayNode);

                    Assert.Equal(Checked, holidayNode.StateImageIndex);
                    Assert.Equal(Checked, holidayNode.Nodes[0].StateImageIndex);
                    Assert.Equal(Indeterminate, holidayNode.Parent.StateImageIndex);
                    Assert.True(apply.Enabled);

                    PressSpace(tree, holidayNode.Parent.Nodes.Cast<TreeNode>().Single(node => node.Text == "family"));
                    apply.PerformClick();

                    // beach is ticked only through holiday, so just the topmost ticked folders are
                    // written, and sorting makes the check independent of line order.
                    Assert.Equal(new[] { family, holiday, neverOpened }, File.ReadAllLines(TestFolder.PhotopathsFile).OrderBy(line => line));
                    Assert.False(apply.Enabled);
                }
            }
        }

        /// <summary>
        /// With no Photopaths.txt, the root nodes must match Directory.GetLogicalDrives in order
        /// once trailing whitespace is trimmed from each node's text.
        /// </summary>
        [Fact]
        public void WithoutPhotopathsTheDrivesAreStillListed()
        {
            using (new TestFolder())
            using (Form window = Open())
            {
                Assert.Equal(Directory.GetLogicalDrives(), Find<TreeView>(window).Nodes.Cast<TreeNode>().Select(node => node.Text.TrimEnd()));
            }
        }
    }
}
