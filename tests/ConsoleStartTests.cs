/*
 * Checks the start-up path: a system file is read into module IDs, the main window's navigator is
 * built from them, and command-line arguments are turned into module lists and back into arguments
 * for a launched console. Each fact creates its own temporary file and deletes it.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// Console.exe's start: the system file and the main window's navigator.
    /// </summary>
    public class ConsoleStartTests
    {
        [Fact]
        public void TheMainWindowShowsTheSystemFileAndCallsTheNodesCallback()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "; a comment", "", " CM#A01 ", "TUV#B02" });
            // Lines starting with a semicolon and blank lines are skipped, and entries are
            // trimmed.
            List<string> modules = Program.ReadSystem(file);
            File.Delete(file);
            Assert.Equal(new[] { "CM#A01", "TUV#B02" }, modules);

            using (ConsoleMainForm form = new ConsoleMainForm(modules))
            {
                Assert.True(form.IsMdiContainer);
                TreeNode system = form.Navigator.Nodes[0];
                Assert.Equal(2, system.Nodes.Count);
                TreeNode child = system.Nodes[1].Nodes.Add("Column QC");
                child.Name = "Column QC";
                string shown = null;
                // The callback key is the module ID and the child's name joined by "|". Selecting
                // another node first makes choosing the child a real selection change.
                form.Navigator.SetCallback("TUV#B02|Column QC", () => shown = "QC");
                form.Navigator.SelectedNode = system.Nodes[0];
                form.Navigator.SelectedNode = child;
                Assert.Equal("QC", shown);
            }
        }

        [Fact]
        public void TheArgumentsNameTheSystemFileOrTheModulesOfAControlPanelsEntries()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "CM#A03" });
            try
            {
                // A bare path names a system file whose modules replace any name=ID entries, and
                // /service is ignored wherever it appears.
                Assert.Equal(new[] { "CM#A03" }, Program.ReadArguments(new[] { "/service", file }));
                Assert.Equal(new[] { "CM#A03" }, Program.ReadArguments(new[] { "TUV1=TUV#F10", file, "/service" }));
                // Without a file, the IDs come from the right of each "=", split on semicolons, in
                // order.
                Assert.Equal(new[] { "TUV#F10", "CM#C04", "SM#S05" },
                    Program.ReadArguments(new[] { "TUV1=TUV#F10;CM1=CM#C04", "/service", "SM1=SM#S05" }));
                // A control panel hands them on to the console it launches, a path with a blank quoted.
                Assert.Equal("\"/tmp/my sys.txt\" CM1=CM#C04", Connection.ConsoleArguments(new[] { "Console.exe", "/tmp/my sys.txt", "CM1=CM#C04" }));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
