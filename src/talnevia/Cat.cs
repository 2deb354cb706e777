using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace talnevia {
    class Cat {
        /// <summary>
        /// Counts ReadLine calls by incrementing before reading, so right after the first line is
        /// returned LineNumber is 1; the final call that returns null also increments, but that
        /// count is never printed.
        /// </summary>
        private class CountingReader : StreamReader {
            int _lineNumber = 0;
            public int LineNumber => _lineNumber;

            public CountingReader(Stream stream)
                : base(stream) {
            }

            public override string ReadLine() {
                _lineNumber++;
                return base.ReadLine();
            }
        }

        private class InputFile {
            public string Name { get; set; }
            public string FullPath { get; set; }
        }

        static void Main(string[] args) {
            List<string> arguments = new List<string>(args);
            // switches
            List<string> switches = new List<string>(from a in arguments where a[0] == '-' select a);
            // files: this is non-optimal, but who cares
            arguments.RemoveAll(a => switches.Contains(a));
            if (Console.IsInputRedirected) {
                // read from stdin, this is not ideal
                string line;
                // Each redirected input line is taken as one more path; reading stops at end of
                // input or at the first empty line.
                while (!string.IsNullOrEmpty(line = Console.ReadLine())) {
                    arguments.Add(line);
                }
            }
            var files = new List<InputFile>();
            foreach (var arg in arguments) {
                files.Add(new InputFile() {
                    Name = Path.GetFileName(arg).Trim(),
                    FullPath = Path.GetFullPath(arg).Trim(),
                });
            }
            List<string> fmt = new List<string>();
            if (switches.Contains("-f")) {
                // Aligning the column with "{2,m}" pads every path to the longest one; with no
                // files there is nothing to print, so the width falls back to 0.
                int m = files.Max(f => (int?)f.FullPath.Length) ?? 0;
                // A positive width right-aligns, so paths of 10 and 14 characters give "{2,14}"
                // and the shorter one gets four leading spaces.
                fmt.Add("{2," + m + "}");
            }
            if (switches.Contains("-n")) {
                int m = files.Max(f => (int?)f.Name.Length) ?? 0;
                fmt.Add("{1," + m + "}");
            }
            if (switches.Contains("-l")) {
                fmt.Add("({3})");
            }
            // The column order is always full path, name, line number, whatever order the switches
            // were given; with -f and -l the prefix becomes "{2,m} ({3}): ".
            string prefix = string.Join(" ", fmt);
            if (fmt.Any()) {
                prefix = prefix + ": ";
            }
            // The indices match the WriteLine arguments: 0 is the line text, 1 the file name, 2
            // the full path, 3 the line number.
            string format = prefix + "{0}";

            foreach (var file in files) {
                // FileMode.Open throws if a path does not exist, which ends the run before any
                // later files are read.
                CountingReader cr = new CountingReader(new FileStream(file.FullPath, FileMode.Open, FileAccess.Read));
                using (cr) {
                    string line;
                    while ((line = cr.ReadLine()) != null) {
                        Console.WriteLine(format, line, file.Name, file.FullPath, cr.LineNumber);
                    }
                }
            }
        }
    }
}
