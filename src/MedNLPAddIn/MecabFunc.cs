/*
 * Wraps the native MeCab morphological analyzer. Analyze runs text through a tagger and returns
 * its line-based output, and wordData_Make turns one line of that output into a WordData. Both
 * report failure by value rather than by exception: Analyze with an empty string, wordData_Make
 * with null.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;


namespace MedNLPAddIn
{
    internal class MecabFunc
    {

        //dllのアドレス、関数名を指定
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void mecab_destroy(IntPtr m);
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mecab_new2(string arg);
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mecab_sparse_tostr(IntPtr m, String str);


        /// <summary>
        /// A tagger with default options is created and destroyed on every call, and the result is
        /// copied into a managed string before mecab_destroy, since the returned buffer belongs to
        /// the tagger.
        /// </summary>
        public static string Analyze(string str)
        {
            try
            {
                IntPtr t ;

                t = mecab_new2("");
                IntPtr pStr = mecab_sparse_tostr(t, str);
                String analyzedLines = Marshal.PtrToStringAnsi(pStr);
                mecab_destroy(t);
                // Line feeds become the platform newline; any exception, including a null string
                // from a zero pointer reaching Replace, ends in the catch and returns an empty
                // string.
                analyzedLines = analyzedLines.Replace("\n", System.Environment.NewLine);
                if (analyzedLines!=null)
                {
                    return analyzedLines;
                }
                else{
                    return null;    
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 形態素解析した結果の文字列を、WordDataクラスに変換して返す。
        /// </summary>
        public static WordData wordData_Make(string source)
        {
            try
            {
                if (source == "" || source == "EOS")
                {
                    return null;
                }

                // A MeCab line is the surface text, a tab, then comma-separated features; without
                // a tab, index 1 is missing and the catch returns null.
                string[] tmp_split1 = source.Split('\t');
                string[] tmp_split2 = tmp_split1[1].Split(',');


                WordData wd = new WordData();

                wd.InputWord = tmp_split1[0];

                // Features are taken by position (0, 1, 4, 5, 6), so a line with fewer than seven
                // features throws and yields null; the reading at position 7 is optional.
                wd.Category = tmp_split2[0];
                wd.Subtyping = tmp_split2[1];
                wd.Original = tmp_split2[6];
                wd.WordForm = tmp_split2[5];
                wd.VerbName = tmp_split2[4];

                if (tmp_split2.Length >= 8)
                {
                    wd.Reading = tmp_split2[7];
                }
                return wd;
            }
            catch
            {
                return null;
            }
        }


	
    }
}
