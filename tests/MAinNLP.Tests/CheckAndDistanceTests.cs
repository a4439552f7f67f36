/*
 * Checks two text helpers against fixed inputs: the script name that check_Type gives a string,
 * and the edit count from ComputeLevenshteinDistance, including empty and null arguments.
 */
using System;
using MedNLPAddIn;
using Xunit;

namespace MAinNLP.Tests
{
    public class CheckAndDistanceTests
    {
        [Fact]
        public void CheckType_NamesTheScriptThatCoversEveryCharacter()
        {
            Assert.Equal("hiragana", CheckFunc.check_Type("いたい"));
            Assert.Equal("katakana", CheckFunc.check_Type("ロキソニン"));
            Assert.Equal("kanji", CheckFunc.check_Type("頭痛"));
            Assert.Equal("latin", CheckFunc.check_Type("ＣＲＰ"));
            // A full-width digit next to a kanji spans two scripts, so the expected name is mixed.
            Assert.Equal("mixed", CheckFunc.check_Type("５月"));
            // An empty string is expected to come back as hiragana, not mixed.
            Assert.Equal("hiragana", CheckFunc.check_Type(""));
        }

        [Fact]
        public void LevenshteinDistance_CountsEdits_EmptySides_AndRejectsNull()
        {
            // kitten to sitting takes k→s, e→i and an added g: three edits.
            Assert.Equal(3, LevenshteinFunc.ComputeLevenshteinDistance("kitten", "sitting"));
            // Against an empty side the distance is the other string's length: three characters
            // here, two below.
            Assert.Equal(3, LevenshteinFunc.ComputeLevenshteinDistance("", "頭が痛"));
            Assert.Equal(2, LevenshteinFunc.ComputeLevenshteinDistance("頭痛", ""));
            Assert.Throws<ArgumentNullException>(() => LevenshteinFunc.ComputeLevenshteinDistance(null, "頭痛"));
            Assert.Throws<ArgumentNullException>(() => LevenshteinFunc.ComputeLevenshteinDistance("頭痛", null));
        }
    }
}
