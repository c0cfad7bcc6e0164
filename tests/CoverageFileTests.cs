/*
 * Loads the three test files into one CoverageFile and checks that the two MyApp runs merge point
 * by point, that nodes nest module, namespace, class and method and sum their children's counts,
 * and that excluded methods are listed apart.
 */
using System.IO;
using System.Linq;
using NCoverExplorer.Core;
using Xunit;

namespace NCoverExplorer.Tests
{
    public class CoverageFileTests
    {
        [Fact]
        public void LoadMergesFilesIntoATreeOfSummedCounts()
        {
            string folder = TestCoverage.NewFolder();
            CoverageFile coverage = CoverageFile.Load(TestCoverage.Names.Select(name => Path.Combine(folder, name)));

            Assert.Equal(new[] { "5", "1" }, coverage.Document.Descendants("seqpnt").Take(2).Select(p => (string)p.Attribute("visitcount")));
            Assert.Equal(new[] { "MyApp", "MyLib" }, coverage.Root.Children.Select(m => m.Name));
            CoverageNode worker = coverage.Root.Children[0].Children[0].Children[0];
            Assert.Equal(new[] { "MyApp.Core", "Worker", "Run", "Stop" }, new[] { coverage.Root.Children[0].Children[0], worker }.Concat(worker.Children).Select(n => n.Name));
            // Hidden is excluded, so Worker holds Run's two points and Stop's one; only Stop stays
            // unvisited, giving 2 of 3 points (66.67%) and 1 of 2 functions (50%).
            Assert.Equal(new[] { 3, 1, 6, 2, 1, 10 }, new[] { worker.SequencePoints, worker.UnvisitedSequencePoints, (int)worker.VisitCount, worker.Functions, worker.UnvisitedFunctions, worker.FirstLine });
            Assert.Equal(new[] { 66.67, 50 }, new[] { worker.CoveragePercentage, worker.FunctionCoveragePercentage }.Select(p => System.Math.Round(p, 2)));
            Assert.Equal(new[] { 4, 1, 11, 3 }, new[] { coverage.Root.SequencePoints, coverage.Root.UnvisitedSequencePoints, (int)coverage.Root.VisitCount, coverage.Root.Functions });
            Assert.Equal(new[] { "MyApp.Core.Worker.Hidden" }, coverage.Excluded);
        }
    }
}
