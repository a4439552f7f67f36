// Stand-in for CRF++'s crf_test, which no registry serves: "crf_test -m MODEL FILE" tags FILE's
// token rows with libcrfpp's rule Tagger. FILE is UTF-8, one token a line with tab-separated
// columns, a blank line ending a sentence. Each row is written back to standard output (UTF-8,
// no byte-order mark) followed by a tab and its tag, with a blank line after each sentence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CRFPP
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            string model = null;
            string input = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-m" && i + 1 < args.Length)
                {
                    model = args[++i];
                }
                else
                {
                    input = args[i];
                }
            }
            if (model == null || input == null)
            {
                Console.Error.WriteLine("usage: crf_test -m MODEL FILE");
                return 1;
            }

            try
            {
                Tagger tagger = new Tagger(model);
                using (StreamWriter output = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)))
                {
                    output.NewLine = "\n";
                    List<string> rows = new List<string>();
                    foreach (string line in File.ReadAllLines(input, new UTF8Encoding(false)))
                    {
                        if (line.Trim() != "")
                        {
                            rows.Add(line);
                        }
                        else if (rows.Count > 0)
                        {
                            Write(tagger, rows, output);
                            rows.Clear();
                        }
                    }
                    if (rows.Count > 0)
                    {
                        Write(tagger, rows, output);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("crf_test: " + ex.Message);
                return 1;
            }
        }

        private static void Write(Tagger tagger, List<string> rows, StreamWriter output)
        {
            List<string[]> sentence = rows.ConvertAll(row => row.Split('\t'));
            string[] tags = tagger.Parse(sentence);
            for (int i = 0; i < rows.Count; i++)
            {
                output.WriteLine(rows[i] + "\t" + tags[i]);
            }
            output.WriteLine();
        }
    }
}
