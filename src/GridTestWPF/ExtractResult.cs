/*
 * One row of extraction output: a line number, the input text and separately filled string fields;
 * the properties have no logic, so unset strings stay null and lineNum stays 0.
 */
namespace GridTestWPF
{
    public class ExtractResult
    {
        public int lineNum { get; set; }
        public string input { get; set; }
        public string date { get; set; }
        public string hospital { get; set; }
        public string symp { get; set; }
        public string simSymp { get; set; }
        public string meddra { get; set; }
        public string icd { get; set; }
        public string icpc { get; set; }
        public string med { get; set; }
        public string medExp { get; set; }
        public string medGen { get; set; }
    }
}
