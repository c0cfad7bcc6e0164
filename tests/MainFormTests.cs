/*
 * Opens MainForm on the MyApp coverage files and checks that its single tree view labels each node
 * with its coverage percentage and colours the nodes below the default threshold red.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NCoverExplorer.Core;
using NCoverExplorer.Core.Configuration;
using NCoverExplorer.WinForms.Forms;
using Xunit;

namespace NCoverExplorer.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainFormShowsTheCoverageTreeRedBelowTheThreshold()
        {
            string folder = TestCoverage.NewFolder();
            // Only the two MyApp runs are passed, so the tree has a single module node.
            string[] args = TestCoverage.Names.Take(2).Select(name => Path.Combine(folder, name)).ToArray();
            using (var mainForm = new MainForm(new ExplorerConfiguration(), new CommandLineOptions(args)))
            {
                mainForm.Show();
                TreeNode module = mainForm.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single();
                TreeNode worker = module.Nodes[0].Nodes[0];
                Assert.Equal(new[] { "MyApp (66.7%)", "MyApp.Core (66.7%)", "Worker (66.7%)" }, new[] { module.Text, module.Nodes[0].Text, worker.Text });
                Assert.Equal(new[] { "Run (100%)", "Stop (0%)" }, worker.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The module at 66.7% and Stop at 0% are red while Run at 100% is not, so the
                // default threshold must lie above 66.7% and at or below 100%.
                Assert.Equal(new[] { true, false, true }, new[] { module, worker.Nodes[0], worker.Nodes[1] }.Select(n => n.ForeColor == Color.Red));
            }
        }
    }
}
