/*
 * Gives the same two operations as MecabFunc over the native MeCab library, with the tagger handle
 * typed as IntPtr. Analyze runs text through a tagger made and destroyed per call and returns its
 * output with platform line breaks. wordData_Make maps one output line onto a WordData and returns
 * null for empty, "EOS" or malformed lines.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;


namespace MedNLPAddIn
{
    internal class MecabFuncFor64bit
    {

        //dllのアドレス、関数名を指定
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mecab_new2(string arg);
        /// <summary>
        /// The result is the tagger's own char buffer, so Analyze copies it into a managed string
        /// before mecab_destroy frees it.
        /// </summary>
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mecab_sparse_tostr(IntPtr m, String str);
        [DllImport("libmecab.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void mecab_destroy(IntPtr m);

        /// <summary>
        /// Every call pays for creating a fresh tagger; an exception anywhere, such as the native
        /// library not loading, returns an empty string.
        /// </summary>
        public static string Analyze(string str)
        {
            try
            {
                IntPtr t = mecab_new2("");
                string analyzedLines = Marshal.PtrToStringAnsi(mecab_sparse_tostr(t, str));
                mecab_destroy(t);
                // A zero pointer from the native call gives a null string here, so Replace throws
                // and the catch returns "" rather than null.
                analyzedLines = analyzedLines.Replace("\n", System.Environment.NewLine);
                if (analyzedLines != null)
                {
                    return analyzedLines;
                }
                else
                {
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

                // The surface text comes before the tab; a line without a tab fails at index 1 and
                // returns null.
                string[] tmp_split1 = source.Split('\t');
                string[] tmp_split2 = tmp_split1[1].Split(',');


                WordData wd = new WordData();

                wd.InputWord = tmp_split1[0];

                // Positions 0, 1, 4, 5 and 6 are required, so fewer than seven comma fields
                // returns null.
                wd.Category = tmp_split2[0];
                wd.Subtyping = tmp_split2[1];
                wd.Original = tmp_split2[6];
                wd.WordForm = tmp_split2[5];
                wd.VerbName = tmp_split2[4];

                // The reading at position 7 is filled only when present and otherwise stays null.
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
