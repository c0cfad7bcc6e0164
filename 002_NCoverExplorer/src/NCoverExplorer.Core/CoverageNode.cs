/*
 * A tree node filled in two steps. CoverageFile calls CountSequencePoint on leaf method nodes,
 * once per point, and then calls Sum once on the root. Sum recurses depth-first and adds each
 * child's totals into its parent. Both percentages are computed on demand from those totals.
 */
using System;
using System.Collections.Generic;

namespace NCoverExplorer.Core
{
    /// <summary>
    /// A node of a coverage tree; a parent's counts are the sums of its children's.
    /// </summary>
    public class CoverageNode
    {
        public CoverageNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<CoverageNode> Children { get; } = new List<CoverageNode>();

        public int SequencePoints { get; private set; }

        public int UnvisitedSequencePoints { get; private set; }

        public long VisitCount { get; private set; }

        public int Functions { get; private set; }

        public int UnvisitedFunctions { get; private set; }

        // int.MaxValue for a node without sequence points.
        public int FirstLine { get; private set; } = int.MaxValue;

        public double CoveragePercentage => _Percentage(SequencePoints, UnvisitedSequencePoints);

        public double FunctionCoveragePercentage => _Percentage(Functions, UnvisitedFunctions);

        /// <summary>
        /// Finds a child by exact name or appends a new one, so a repeated path reuses the same
        /// node and children keep the order in which they were first seen.
        /// </summary>
        internal CoverageNode Child(string name)
        {
            CoverageNode child = Children.Find(c => c.Name == name);
            if (child == null)
            {
                child = new CoverageNode(name);
                Children.Add(child);
            }
            return child;
        }

        internal void CountSequencePoint(int line, long visitCount)
        {
            SequencePoints++;
            // A point counts as unvisited only when its visit count is zero.
            UnvisitedSequencePoints += visitCount == 0 ? 1 : 0;
            VisitCount += visitCount;
            FirstLine = Math.Min(FirstLine, line);
        }

        internal void Sum()
        {
            // A leaf with points counts as one function, which is unvisited when none of its
            // points was visited. A node with no children and no points, such as Total for an
            // empty document, counts as no function.
            if (Children.Count == 0 && SequencePoints > 0)
            {
                // A method with code is one function.
                Functions = 1;
                UnvisitedFunctions = VisitCount == 0 ? 1 : 0;
            }
            // Each child is summed before its values are added, so totals bubble up from the
            // leaves. Values are added onto existing ones, which is why the tree is summed only
            // once.
            foreach (CoverageNode child in Children)
            {
                child.Sum();
                SequencePoints += child.SequencePoints;
                UnvisitedSequencePoints += child.UnvisitedSequencePoints;
                VisitCount += child.VisitCount;
                Functions += child.Functions;
                UnvisitedFunctions += child.UnvisitedFunctions;
                FirstLine = Math.Min(FirstLine, child.FirstLine);
            }
        }

        private static double _Percentage(int total, int unvisited)
        {
            // A node with no points counts as fully covered, giving 100. Otherwise, for example, 4
            // points with 1 unvisited give 100 * 3 / 4 = 75.
            return total == 0 ? 100 : 100.0 * (total - unvisited) / total;
        }
    }
}
