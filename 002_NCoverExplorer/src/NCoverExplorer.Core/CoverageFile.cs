/*
 * Loads one or more coverage XML files and folds every later file into the first document with
 * _Merge. The constructor then walks each module's method elements and routes each method through
 * Child to Total, then assembly, namespace, class and method. It counts the method's non-excluded
 * sequence points and finally calls Root.Sum so that parents hold their children's totals. Methods
 * marked excluded are not counted; their full names go to Excluded instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NCoverExplorer.Core
{
    /// <summary>
    /// Coverage files merged, and their tree module -> namespace -> class -> method.
    /// </summary>
    public class CoverageFile
    {
        // The attributes that match a module, a method and a sequence point.
        private static readonly string[][] _mergeKeys =
        {
            new[] { "assembly" }, new[] { "class", "name" }, new[] { "line", "column" }
        };

        private CoverageFile(XDocument document)
        {
            Document = document;
            foreach (XElement method in document.Root.Elements("module").Elements("method"))
            {
                string className = (string)method.Attribute("class");
                string methodName = (string)method.Attribute("name");
                if ((bool?)method.Attribute("excluded") == true)
                {
                    Excluded.Add(className + "." + methodName);
                    continue;
                }
                // The class name is split at its last dot: "MyApp.Core.Worker" gives namespace
                // "MyApp.Core" and class "Worker". A name without a dot gives dot = -1, so the
                // namespace is "" and the whole name becomes the class.
                int dot = className.LastIndexOf('.');
                CoverageNode node = Root.Child((string)method.Parent.Attribute("assembly"))
                    .Child(dot < 0 ? "" : className.Substring(0, dot))
                    .Child(className.Substring(dot + 1))
                    .Child(methodName);
                foreach (XElement point in method.Elements("seqpnt"))
                {
                    if ((bool?)point.Attribute("excluded") != true)
                        node.CountSequencePoint((int)point.Attribute("line"), (long)point.Attribute("visitcount"));
                }
            }
            // This must run after all points are counted. Sum adds child totals into parents, so a
            // second call would double them.
            Root.Sum();
        }

        public XDocument Document { get; }

        public CoverageNode Root { get; } = new CoverageNode("Total");

        public List<string> Excluded { get; } = new List<string>();

        /// <summary>
        /// With no file names, the result is an empty coverage element, leaving only Total with
        /// zero counts. Otherwise the first document is changed in place by the merge and is kept
        /// as Document.
        /// </summary>
        public static CoverageFile Load(IEnumerable<string> fileNames)
        {
            XDocument merged = null;
            foreach (string fileName in fileNames)
            {
                XDocument document = XDocument.Load(fileName);
                if (merged == null)
                    merged = document;
                else
                    _Merge(merged.Root, document.Root, 0);
            }
            return new CoverageFile(merged ?? new XDocument(new XElement("coverage")));
        }

        private static void _Merge(XElement target, XElement source, int level)
        {
            foreach (XElement element in source.Elements())
            {
                XElement match = target.Elements(element.Name).FirstOrDefault(e =>
                    _mergeKeys[level].All(key => (string)e.Attribute(key) == (string)element.Attribute(key)));
                // An unmatched element is added to the target whole. At the last level, matching
                // points have their visit counts summed, for example 2 and 3 give 5. Matches at
                // other levels recurse one level deeper.
                if (match == null)
                    target.Add(element);
                else if (level == _mergeKeys.Length - 1)
                    match.SetAttributeValue("visitcount", (long)match.Attribute("visitcount") + (long)element.Attribute("visitcount"));
                else
                    _Merge(match, element, level + 1);
            }
        }
    }
}
