/*
 * Groups several string lists and string-to-string lookup tables into one object; each is a plain
 * auto-property that stays null until a caller assigns it.
 */
using System.Collections.Generic;
namespace GridTestWPF
{
    public class DictionarySet
    {
        public List<string> dict { get; set; }
        public List<string> codeDict { get; set; }
        public Dictionary<string,string> meddra { get; set; }
        public Dictionary<string,string> icdCode { get; set; }
        public Dictionary<string, string> icpcCode { get; set; }
        public List<string> medDict { get; set; }
        public Dictionary<string, string> medicine { get; set; }
    }
}
