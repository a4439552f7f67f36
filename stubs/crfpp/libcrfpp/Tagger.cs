// Stand-in for CRF++'s libcrfpp, which no registry serves. It holds no trained CRF: a model here
// is a plain-text rule list, one rule a line, "column TAB value TAB tag"; lines starting with #
// are comments. A token takes the tag of the first rule whose column holds that value, else O.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CRFPP
{
    public class Tagger
    {
        // Each rule is its column, value and tag, in the model's order.
        private readonly List<KeyValuePair<int, string[]>> rules = new List<KeyValuePair<int, string[]>>();

        /// <summary>
        /// Loads the rules of a model file (UTF-8). A line that is not a rule throws
        /// InvalidDataException.
        /// </summary>
        public Tagger(string modelFile)
        {
            foreach (string line in File.ReadAllLines(modelFile, new UTF8Encoding(false)))
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                {
                    continue;
                }
                string[] rule = line.Split('\t');
                int column;
                if (rule.Length != 3 || !int.TryParse(rule[0], out column) || column < 0)
                {
                    throw new InvalidDataException("bad rule in " + modelFile + ": " + line);
                }
                rules.Add(new KeyValuePair<int, string[]>(column, rule));
            }
        }

        /// <summary>
        /// Returns one tag per token of a sentence, each token being its feature columns. An I-x
        /// tag on a token whose previous token is not tagged x becomes B-x.
        /// </summary>
        public string[] Parse(IList<string[]> sentence)
        {
            string[] result = new string[sentence.Count];
            string previous = "";
            for (int i = 0; i < sentence.Count; i++)
            {
                string tag = "O";
                foreach (KeyValuePair<int, string[]> rule in rules)
                {
                    if (rule.Key < sentence[i].Length && sentence[i][rule.Key] == rule.Value[1])
                    {
                        tag = rule.Value[2];
                        break;
                    }
                }
                string label = tag.Length > 2 && tag[1] == '-' ? tag.Substring(2) : "";
                if (tag.StartsWith("I-") && label != previous)
                {
                    tag = "B-" + label;
                }
                previous = label;
                result[i] = tag;
            }
            return result;
        }
    }
}
