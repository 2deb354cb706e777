/*
 * Runs the built Cat and talnevia programs as child processes and checks what they print or write.
 * Each test gets fresh copies of two text files in its own temporary folder, which is deleted
 * afterwards. Run is the one path to a program: it passes the arguments, feeds standard input and
 * returns standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // Starts the two built programs as the README does: under mono, with MONO_IOMAP=all,
    // in a temporary folder holding files the test writes.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own empty folder.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public ProgramTests()
        {
            // a.txt ends in a newline and bb.txt does not, so the expected strings show which
            // newlines the programs add.
            File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha\nbeta\n");
            File.WriteAllText(Path.Combine(dir, "bb.txt"), "gamma");
        }

        public void Dispose()
        {
            // Deletes recursively, so files written by the programs under test are removed too.
            Directory.Delete(dir, true);
        }

        string Run(string program, string input, params string[] args)
        {
            var start = new ProcessStartInfo("mono")
            {
                WorkingDirectory = dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.Environment["MONO_IOMAP"] = "all";
            // The executable is found by climbing four folders up from the test binaries into
            // src/<program>/bin/Debug/net48.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "../../../../src", program, "bin/Debug/net48", program + ".exe"));
            foreach (string arg in args) start.ArgumentList.Add(arg);
            using Process process = Process.Start(start);
            process.StandardInput.Write(input);
            // Closing standard input gives the program end of input, so a program reading names
            // from it can finish.
            process.StandardInput.Close();
            // All output is read before waiting for exit, so a full output pipe cannot block the
            // child while the test waits.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        [Fact]
        public void CatJoinsFilesToConsoleEachFollowedByNewline()
        {
            // "alpha\nbeta\n" plus a newline, then "gamma" plus a newline.
            Assert.Equal("alpha\nbeta\n\ngamma\n", Run("Cat", "", "a.txt", "bb.txt"));
        }

        [Fact]
        public void CatWritesJoinIntoOutputFileWithoutLastNewline()
        {
            Assert.Equal("", Run("Cat", "", "a.txt", "bb.txt", "-o", "both.txt"));
            Assert.Equal("alpha\nbeta\n\ngamma", File.ReadAllText(Path.Combine(dir, "both.txt")));
            string absolute = Path.Combine(dir, "abs.txt");
            Assert.Equal("", Run("Cat", "", "bb.txt", "-o", absolute));
            Assert.Equal("gamma", File.ReadAllText(absolute));
        }

        [Fact]
        public void CatStopsAtMissingFileAndPrintsTextJoinedBeforeIt()
        {
            Assert.Equal("Error, cannot find file - nope.txt\nalpha\nbeta\n\n", Run("Cat", "", "a.txt", "nope.txt", "bb.txt"));
        }

        [Fact]
        public void CatWithTrailingOutputSwitchPrintsInstead()
        {
            Assert.Equal("gamma\n", Run("Cat", "", "bb.txt", "-o"));
            Assert.Single(Directory.GetFiles(dir, "*", SearchOption.AllDirectories), Path.Combine(dir, "bb.txt"));
        }

        [Fact]
        public void TalneviaPrintsLinesWithColumnsInFixedOrder()
        {
            Assert.Equal("alpha\nbeta\ngamma\n", Run("talnevia", "", "a.txt", "bb.txt"));
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "bb.txt");
            // a.txt is one character shorter than bb.txt, so its name and full path get one
            // leading space each to line up. The columns come out as path, name, then line number,
            // even though the switches are given as -l -n -f.
            Assert.Equal(
                $" {a}  a.txt (1): alpha\n {a}  a.txt (2): beta\n{b} bb.txt (1): gamma\n",
                Run("talnevia", "", "-l", "-n", "-f", "a.txt", "bb.txt"));
        }

        [Fact]
        public void TalneviaReadsFileNamesFromInputUpToFirstEmptyLine()
        {
            // The bb.txt after the empty line is never read, and files are printed in the order
            // their names arrive.
            Assert.Equal("bb.txt (1): gamma\n a.txt (1): alpha\n a.txt (2): beta\n", Run("talnevia", "bb.txt\na.txt\n\nbb.txt\n", "-n", "-l"));
        }
    }
}
