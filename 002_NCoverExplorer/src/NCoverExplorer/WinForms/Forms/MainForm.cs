/*
 * The main window. On load it reads the coverage files named on the command line and puts their
 * names in the title. It then fills a fully expanded tree view from the coverage tree's nodes
 * below Total. Each node shows its name and coverage percentage and is drawn red when below the
 * configured threshold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NCoverExplorer.Core;
using NCoverExplorer.Core.Configuration;

namespace NCoverExplorer.WinForms.Forms
{
    /// <summary>
    /// The main window: a coverage tree, red below the satisfactory threshold.
    /// </summary>
    public class MainForm : Form
    {
        private readonly IExplorerConfiguration _configuration;
        private readonly CommandLineOptions _commandLineOptions;
        private readonly TreeView _coverageTree = new TreeView { Dock = DockStyle.Fill };

        public MainForm(IExplorerConfiguration configuration, CommandLineOptions commandLineOptions)
        {
            _configuration = configuration;
            _commandLineOptions = commandLineOptions;
            Text = "NCoverExplorer";
            ClientSize = new Size(640, 480);
            Controls.Add(_coverageTree);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CoverageFile coverage = CoverageFile.Load(_commandLineOptions.CoverageFileNames);
            Text = "NCoverExplorer - " + string.Join(", ", _commandLineOptions.CoverageFileNames);
            // Total itself is not shown; its children become the top-level tree nodes. With no
            // file names, Total has no children and the tree stays empty.
            _AddNodes(_coverageTree.Nodes, coverage.Root.Children);
            _coverageTree.ExpandAll();
        }

        private void _AddNodes(TreeNodeCollection treeNodes, List<CoverageNode> coverageNodes)
        {
            foreach (CoverageNode coverageNode in coverageNodes)
            {
                // The format 0.# keeps at most one decimal: 66.666... shows as 66.7 and 100 shows
                // as 100.
                TreeNode treeNode = treeNodes.Add(string.Format("{0} ({1:0.#}%)", coverageNode.Name, coverageNode.CoveragePercentage));
                // The comparison is strict, so a node exactly at the threshold keeps the default
                // color.
                if (coverageNode.CoveragePercentage < _configuration.SatisfactoryCoverageThreshold)
                    treeNode.ForeColor = Color.Red;
                _AddNodes(treeNode.Nodes, coverageNode.Children);
            }
        }
    }
}
