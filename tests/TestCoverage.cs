/*
 * Creates a separate temporary folder on each call and writes three coverage documents into it;
 * tests build the file paths by joining that folder with Names.
 */
using System;
using System.IO;

namespace NCoverExplorer.Tests
{
    /// <summary>
    /// Writes the tests' coverage files: MyApp in two runs and MyLib.
    /// </summary>
    internal static class TestCoverage
    {
        /// <summary>
        /// Each name's index matches an entry in _contents: the first two names get the MyApp runs
        /// and the third gets MyLib.
        /// </summary>
        public static readonly string[] Names = { "app.coverage.xml", "app2.coverage.xml", "lib.coverage.xml" };

        private static readonly string[] _contents =
        {
            "<module assembly='MyApp'><method class='MyApp.Core.Worker' name='Run'><seqpnt line='10' visitcount='2'/>" +
            "<seqpnt line='11' visitcount='0'/></method><method class='MyApp.Core.Worker' name='Stop'>" +
            "<seqpnt line='20' visitcount='0'/></method><method class='MyApp.Core.Worker' name='Hidden' excluded='true'>" +
            "<seqpnt line='30' visitcount='0'/></method></module>",
            "<module assembly='MyApp'><method class='MyApp.Core.Worker' name='Run'><seqpnt line='10' visitcount='3'/>" +
            "<seqpnt line='11' visitcount='1'/></method></module>",
            "<module assembly='MyLib'><method class='MyLib.Maths' name='Add'><seqpnt line='5' visitcount='5'/></method></module>"
        };

        public static string NewFolder()
        {
            // A new GUID on each call keeps different tests from writing into the same folder.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            for (int i = 0; i < Names.Length; i++)
                File.WriteAllText(Path.Combine(folder, Names[i]), "<coverage>" + _contents[i] + "</coverage>");
            return folder;
        }
    }
}
