/*
 * Runs MecabFunc.Analyze on a short sentence and checks that wordData_Make turns each output line
 * into a WordData. It also checks that lines without a word give null and that MecabFuncFor64bit
 * returns identical text.
 */
using MedNLPAddIn;
using Xunit;

namespace MAinNLP.Tests
{
    public class MecabTests
    {
        [Fact]
        public void Analyze_GivesOneLinePerWordThenEOS_AndWordDataMakeReadsEachLine()
        {
            // Split as mecab_GetResult splits it.
            string[] lines = MecabFunc.Analyze("頭が痛い").Split('\n');

            Assert.StartsWith("EOS", lines[3]);
            WordData head = MecabFunc.wordData_Make(lines[0]);
            WordData ga = MecabFunc.wordData_Make(lines[1]);
            WordData itai = MecabFunc.wordData_Make(lines[2]);
            Assert.Equal(new[] { "頭", "が", "痛い" }, new[] { head.InputWord, ga.InputWord, itai.InputWord });
            // The category, subtyping, base form and reading are expected to come from the feature
            // fields after the tab.
            Assert.Equal("形容詞", itai.Category);
            Assert.Equal("自立", itai.Subtyping);
            Assert.Equal("痛い", itai.Original);
            Assert.Equal("イタイ", itai.Reading);

            // The 64-bit fallback reads the tagger's buffer the same way.
            Assert.Equal(MecabFunc.Analyze("頭が痛い"), MecabFuncFor64bit.Analyze("頭が痛い"));
        }

        [Fact]
        public void WordDataMake_GivesNullForLinesWithoutAWord_AndNoReadingForSevenFeatures()
        {
            Assert.Null(MecabFunc.wordData_Make(""));
            Assert.Null(MecabFunc.wordData_Make("EOS"));
            // A feature list with no tab-separated word is expected to give null, as blank and EOS
            // lines do.
            Assert.Null(MecabFunc.wordData_Make("名詞,一般,*,*,*,*,*"));

            // Seven features stop short of a reading, so Reading stays null while Original keeps
            // the asterisk.
            WordData unknown = MecabFunc.wordData_Make("ロキソニン\t名詞,一般,*,*,*,*,*");
            Assert.Equal("ロキソニン", unknown.InputWord);
            Assert.Equal("*", unknown.Original);
            Assert.Null(unknown.Reading);
        }
    }
}
