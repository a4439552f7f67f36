/*
 * Classifies a string's script by testing, in a fixed order, whether every character is hiragana,
 * katakana, kanji or full-width Latin, and returns the first class that fits, or "mixed". Each
 * test is a regex helper that also prints Japanese status lines to the console.
 */
using Microsoft.VisualBasic;
using System;
using System.Text.RegularExpressions;

namespace MedNLPAddIn
{
    internal class CheckFunc
    {
        /// <summary>
        /// An empty string passes the first loop untouched and so is reported as "hiragana"; a
        /// string such as "カナ漢" fails every class and returns "mixed".
        /// </summary>
        public static string check_Type(string s){
		bool FLG = true;
		foreach (Char c in s){
			if (!IsHiragana(c.ToString())) {
				FLG = false;
				break;
			}
		}
		if (FLG) {
			return "hiragana";
		}
		FLG = true;
		foreach (Char c in s){
			if (!IsKatakana(c.ToString())) {
				FLG = false;
				break;
			}
		}
		if (FLG) {
			return "katakana";
		}
		FLG = true;
		// A kanji outside the basic plane is a surrogate pair, so it is tested as one.
		for (int i = 0; i < s.Length; i += Char.IsSurrogatePair(s, i) ? 2 : 1){
			if (!IsKanji(s.Substring(i, Char.IsSurrogatePair(s, i) ? 2 : 1))) {
				FLG = false;
				break;
			}
		}
		if (FLG) {
			return "kanji";
		}
		FLG = true;
		foreach (Char c in s){
			if (!IsLatin(c.ToString())) {
				FLG = false;
				break;
			}
		}
		if (FLG) {
			return "latin";
		}
		return "mixed";
	}



	
	public static bool IsHiragana(string s)
	{
		if (Regex.IsMatch(s, @"^\p{IsHiragana}+$")) {
			Console.WriteLine("すべてひらがなです。");
			return true;
		} else {
			Console.WriteLine("ひらがな以外の文字が含まれています。");
			return false;
		}
	}

	public static bool IsKatakana(string s)
	{
		if (Regex.IsMatch(s, @"^[\p{IsKatakana}\u31F0-\u31FF\u3099-\u309C\uFF65-\uFF9F]+$")) {
			Console.WriteLine("すべてカタカナです。");
			return true;
		} else {
			Console.WriteLine("カタカナ以外の文字が含まれています。");
			return false;
		}
	}

	public static bool IsKanji(string s)
	{
		// The pattern is unanchored, so it is true if any kanji appears; check_Type passes one
		// character or surrogate pair at a time, which turns it into a whole-match test there.
		if (Regex.IsMatch(s, @"[\p{IsCJKUnifiedIdeographs}\p{IsCJKCompatibilityIdeographs}\p{IsCJKUnifiedIdeographsExtensionA}]|[\uD840-\uD869][\uDC00-\uDFFF]|\uD869[\uDC00-\uDEDF]")) {
			Console.WriteLine("漢字が含まれています。");
			return true;
		} else {
			return false;
		}
	}

      
       /// <summary>
       /// Only full-width letters match, so half-width "abc" makes check_Type return "mixed".
       /// </summary>
       public static bool IsLatin(string s)
	{       
		//Unicode Latin for vbFullWidth
	    if (Regex.IsMatch(s, @"^[ａ-ｚＡ-Ｚ]+$")) {
	        Console.WriteLine("すべて 全角アルファベット です。");
	        return true;
        } 
        return false;
	}

}
}
