/*
 * Concatenates the text files named on the command line, in order, each followed by a newline,
 * then prints the result or writes it to the file named after "-o". Reading stops at "-o" or at
 * the first file not found, which prints an error; text already read still goes to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Cat
{
    class Program
    {
        static void Main(string[] args)
        {
            if(args.Length >= 1)
            {
                int index = 0;
                string full = "";
                foreach (string i in args) {
                    // "-o" ends the input list, and index is moved onto the output name.
                    if(args[index] == "-o")
                    {
                        index++;
                        break;
                    }
                    // Slashes become backslashes, and the path is tried as given, then under the
                    // current directory.
                    if (File.Exists(args[index].Replace("/", "\\"))) {
                        StreamReader sr = new StreamReader(args[index].Replace("/", "\\"));
                        full += sr.ReadToEnd() + "\n";
                        sr.Close();
                        sr.Dispose();
                        index++;
                    } else if (File.Exists(Directory.GetCurrentDirectory() + "\\" + args[index].Replace("/", "\\")))
                    {
                        StreamReader sr = new StreamReader(Directory.GetCurrentDirectory() + "\\" + args[index].Replace("/", "\\"));
                        full += sr.ReadToEnd() + "\n";
                        sr.Close();
                        sr.Dispose();
                        index++;
                    } else
                    {
                        Console.WriteLine("Error, cannot find file - " + args[index]);
                        break;
                    }
                    
                }

                // A file is written only when "-o" is followed by a name; a trailing "-o" falls
                // back to the console.
                if (index > 0 && index < args.Length && args[index -1] == "-o") {
                    StreamWriter sw = new StreamWriter(Path.Combine(Directory.GetCurrentDirectory(), args[index].Replace("/", "\\")));
                    // Drops the newline added after the last input, which the console output
                    // keeps.
                    sw.Write(full.Length > 0 ? full.Remove(full.Length - 1) : full);
                    sw.Close();
                    sw.Dispose();
                } else Console.Write(full);
            } 
        }
    }
}
