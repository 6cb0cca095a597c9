/*
 * Checks the main window straight after Start with no workspace open: the File menu comes first,
 * the tree has a single placeholder node, the workspace and compiler-path items are enabled, the
 * project, file and build items are disabled, and sdcc is a known compiler.
 */
using System.Windows.Forms;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsWithOnlyTheWorkspaceItemsEnabled()
		{
			TestEnv.Start();
			frmMainMDI main = frmMainMDI.instance;
			Assert.Equal("&File", main.mainMenuIDE.MenuItems[0].Text);
			TreeView tree = (TreeView)TestEnv.Get(main.tree, "TvwTree");
			// The placeholder's spelling is matched exactly; after a workspace is closed it reads
			// "Exist" with a capital E.
			Assert.Equal("WorkSpace Does'nt exist", tree.Nodes[0].Text);
			Assert.True(((MenuItem)TestEnv.Get(main, "menuItemNewWS")).Enabled);
			Assert.True(((MenuItem)TestEnv.Get(main, "menuItemCmpPath")).Enabled);
			Assert.False(((MenuItem)TestEnv.Get(main, "menuItemNewPrj")).Enabled);
			Assert.False(((MenuItem)TestEnv.Get(main, "menuItemNew")).Enabled);
			Assert.False(main.menuItemBBuild.Enabled);
			Assert.False(main.tbButtonBuild.Enabled);
			Assert.True(main.compilers.ContainsKey("sdcc"));
		}
	}
}
