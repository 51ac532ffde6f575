using System.Windows.Forms;
using Xunit;

namespace GTOMP.Tests
{
    public class DesignerTests
    {
        // The window's controls exist and its handlers are wired: the tree's context-menu item
        // Add Folder adds "Folder" under the selected memory root.
        [Fact]
        public void ContextMenuAddFolderAddsFolderUnderSelectedRoot()
        {
            using (var form = Packer.Open())
            {
                var tree = Priv.Get<TreeView>(form, "treeView1");
                Assert.Equal(new[] { "Image RAM", "FROM2", "GPRAM", "GPFROM", "MACRO" },
                    new[] { tree.Nodes[0].Text, tree.Nodes[1].Text, tree.Nodes[2].Text, tree.Nodes[3].Text, tree.Nodes[4].Text });
                tree.SelectedNode = tree.Nodes[2];
                tree.ContextMenuStrip.Items[0].PerformClick();
                Assert.Equal("Folder", tree.Nodes[2].LastNode.Text);
                Assert.Equal(1, tree.Nodes[2].LastNode.ImageIndex);
            }
        }
    }
}
