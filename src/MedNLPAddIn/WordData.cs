/*
 * Holds one token made by the MecabFunc classes' wordData_Make: its surface text, part-of-speech
 * fields, base form and reading, plus a start index and a replacement candidate for other code to
 * set. ToString returns the surface text, so a WordData shows as the word itself.
 */
using System;

namespace MedNLPAddIn
{
    public class WordData
    {
        /* 変数宣言部 */
        private String inputWord;   //変換前文章
        private String category;    //品詞
        private String subtyping;   //品詞細分類1
        private String original;    //原型
        private String wordForm;    //語形
        private String verbName;    //動詞名
        private String reading;     //読み
        /// <summary>
        /// wordData_Make does not set this, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int startIdx;    //語の先頭位置

        /* プロパティ */
        public String InputWord
        {
            set
            {
                // Skipping the assignment when the value is unchanged has no visible effect, since
                // strings compare by content; every setter below follows the same pattern.
                if (value != inputWord)
                    inputWord = value;
            }
            get
            {
                return inputWord;
            }
        }
        public String Category
        {
            set { if (value != category) category = value; }
            get { return category; }
        }
        public String Subtyping
        {
            set { if (value != subtyping) subtyping = value; }
            get { return subtyping; }
        }
        public String Original
        {
            set { if (value != original) original = value; }
            get { return original; }
        }
        public String WordForm
        {
            set { if (value != wordForm) wordForm = value; }
            get { return wordForm; }
        }
        public String VerbName
        {
            set { if (value != verbName) verbName = value; }
            get { return verbName; }
        }
        public String Reading
        {
            set { if (value != reading) reading = value; }
            get { return reading; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, unlike the other text fields.
        /// </summary>
        public String replaceCand = "";

        public override string ToString()
        {
            return inputWord;
        }
    }
}
