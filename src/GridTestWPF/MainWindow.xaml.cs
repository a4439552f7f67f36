/*
 * Runs an extraction window for medical text. The constructor writes the embedded crf_test
 * executable, its DLL and two CRF models into the working directory, then loads the code
 * dictionaries and MEDICINE.txt. Each run hands the input to a BackgroundWorker. For each line,
 * mecab_GetResult writes token features to test.txt, and crf_test tags that file with the model
 * picked by the corpus radio. The tagged spans are matched to dictionary words by result_Format
 * and codeDict_Check and collected into ExtractResult rows. The completion handler binds the rows
 * to dataGrid, sized by columnsWidth and filtered by checkboxes, and closing deletes the extracted
 * files and saves the corpus choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms.Integration;
using System.Windows.Resources;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text;

namespace GridTestWPF
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Keys of the per-line result dictionary that become grid columns, in one fixed order.
        /// Index j selects columnsWidth[j], outSettings[j] and dataGrid.Columns[j + 2], so all
        /// three must keep this order.
        /// </summary>
        private string[] labels;
        /// <summary>
        /// Minimum column widths in pixels, one per entry of labels. bgWorker_DoWork only ever
        /// raises an entry to fit the widest value seen, so widths carry over between runs and
        /// never shrink. dataGrid_AutoGeneratingColumn reads them whenever the grid regenerates its
        /// columns.
        /// </summary>
        private int[] columnsWidth;
        /// <summary>
        /// Entries that mecab_GetResult uses to mark token runs as B or I: the unique words of the
        /// active dictionary set.
        /// </summary>
        private List<string> dict;
        /// <summary>
        /// Every word row of the active dictionary, duplicates included, searched by codeDict_Check
        /// for the nearest symptom expression.
        /// </summary>
        private List<string> codeDict;
        /// <summary>
        /// Word-to-code maps built from the second, third and fourth dictionary columns.
        /// result_Format looks up the word chosen by codeDict_Check in each of them.
        /// </summary>
        private Dictionary<string, string> meddra;
        private Dictionary<string, string> icdCode;
        private Dictionary<string, string> icpcCode;
        /// <summary>
        /// Medicine words and their general names from MEDICINE.txt. Unlike the five fields above,
        /// codeDict_Set never replaces these, so switching dictionaries leaves them as the
        /// constructor loaded them.
        /// </summary>
        private List<string> medDict;
        private Dictionary<string, string> medicine;

        /// <summary>
        /// Both dictionary sets are read once at start-up, and the radio handlers swap which one
        /// the lookup fields point to. dictSet_user is null when userDict.txt is absent or fails to
        /// load.
        /// </summary>
        private DictionarySet dictSet_default;
        private DictionarySet dictSet_user;
        /// <summary>
        /// Set from whether userDict.txt exists in the working directory at start-up. It only
        /// decides, together with dictSet_user, whether the user-dictionary radio button stays
        /// enabled.
        /// </summary>
        private bool userDictExistFlag;

        /// <summary>
        /// Full paths of the files the constructor extracts into the working directory.
        /// Window_Closed deletes them, along with the .tmp files next to both models.
        /// </summary>
        private string exeFile = "";
        private string modelFile = "";
        private string modelFile_toubyouki = "";
        private string dllFile = "";
        private List<CheckBox> outSettings = new List<CheckBox>();
        /// <summary>
        /// Either default or user. The radio handlers compare against it, so a repeated Checked
        /// event doesn't reassign the same set.
        /// </summary>
        private string currentDict = "default";
        /// <summary>
        /// A relative path, so the log lands in the process's current directory. Every error
        /// handler in the class appends to it.
        /// </summary>
        private string errorLogFile = "systemlog.txt";
        /// <summary>
        /// Path of the model that bgWorker_DoWork passes to crf_test, set on the worker thread at
        /// the start of each run.
        /// </summary>
        private string selectedModel = "";
        /// <summary>
        /// Input line counter set by bgWorker_DoWork. After a run it holds the number of input
        /// lines plus one, which dataGrid_AutoGeneratingColumn measures to size the line-number
        /// column.
        /// </summary>
        private int lineCount;

        private int processCount = 1;//プロセス起動回数

        /// <summary>
        /// Set by Window_Loaded to XP, Vista or 7, and otherwise left empty. mecab_GetResult uses
        /// it to pick which analyzer wrapper to try first.
        /// </summary>
        private string osInformation = "";

        private DispatcherTimer dtimer;
        private BackgroundWorker bgWorker;

        /// <summary>
        /// Holds the fade-out started by bgWorker_RunWorkerCompleted, so Animation_Completed can
        /// stop it.
        /// </summary>
        private System.Windows.Media.Animation.Storyboard storyboard;

        //コンストラクタ
        public MainWindow()
        {
            // The named controls used below, out0 to out9 and radio_dictU, exist only after
            // InitializeComponent has run.
            this.InitializeComponent();

            // The timestamp format yyyy/MM/dd HH:mm:ss is shared by every log line in the class,
            // and is followed by a tab and the message.
            IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tシステム起動", false);

            //exe抽出
            exeFile = System.IO.Directory.GetCurrentDirectory() + "/crf_test.exe";
            // The executable, the medical model, the DLL and the modelFile_toubyouki model are
            // written from embedded resources into the current directory. FileMode.Create
            // overwrites any earlier copy. bgWorker_DoWork later runs crf_test from this directory
            // with a model path relative to it.
            byte[] resBinary = GridTestWPF.Properties.Resources.crf_test;
            using (System.IO.FileStream fs = new System.IO.FileStream(exeFile, System.IO.FileMode.Create))
            {
                fs.Write(resBinary, 0, resBinary.Length);
            }
            //医療モデル抽出
            modelFile = System.IO.Directory.GetCurrentDirectory() + "/medmodel";
            byte[] medModelBinary = GridTestWPF.Properties.Resources.sample_model;
            using (System.IO.FileStream fs = new System.IO.FileStream(modelFile, System.IO.FileMode.Create))
            {
                fs.Write(medModelBinary, 0, medModelBinary.Length);
            }
            //DLL抽出
            dllFile = System.IO.Directory.GetCurrentDirectory() + "/libcrfpp.dll";
            byte[] dllBinary = GridTestWPF.Properties.Resources.libcrfpp;
            using (System.IO.FileStream fs = new System.IO.FileStream(dllFile, System.IO.FileMode.Create))
            {
                fs.Write(dllBinary, 0, dllBinary.Length);
            }
            //闘病記モデル抽出
            modelFile_toubyouki = System.IO.Directory.GetCurrentDirectory() + "/toubyoukimodel";
            byte[] toubyoukiModelBinary = GridTestWPF.Properties.Resources.model_toubyouki;
            using (System.IO.FileStream fs = new System.IO.FileStream(modelFile_toubyouki, System.IO.FileMode.Create))
            {
                fs.Write(toubyoukiModelBinary, 0, toubyoukiModelBinary.Length);
            }


            // Only existence is checked here. A file that exists but fails to read still leaves
            // dictSet_user null, which the check further down also covers.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + "/userDict.txt"))
            {
                userDictExistFlag = true;
            }
            else
            {
                userDictExistFlag = false;
            }
            
            dict = new List<string>();
            codeDict = new List<string>();
            meddra = new Dictionary<string, string>();
            icdCode = new Dictionary<string, string>();
            icpcCode = new Dictionary<string, string>();
            medDict = new List<string>();
            medicine = new Dictionary<string, string>();
            //DICT.txt, userDict.txt読込
            dictSet_default = codeDict_Read("default");
            dictSet_user = codeDict_Read("user");
            
            // currentDict is initialised to default, so this installs dictSet_default at every
            // start-up.
            if (currentDict == "default")
            {
                codeDict_Set(dictSet_default);
            }
            else
            {
                codeDict_Set(dictSet_user);
            }


            // Disables the user option when the file is missing, or when codeDict_Read logged an
            // error and returned null.
            if (!userDictExistFlag || (dictSet_user == null))
            {
                radio_dictU.IsEnabled = false;
            }

            //MEDICINE.txt読込
            string[] medList = IOFunc.read_resource("MEDICINE.txt", true);
            foreach(string mResource in medList)
            {
                string[] md = mResource.Split(new char[] { '\t' });
                if (md.Length > 1)
                {
                    medDict.Add(md[0]);
                    if (md[1] != "")
                    {
                        medicine.Add(md[0], md[1]);
                    }
                }
            }





            //出力結果
            labels = new string[] { "t", "h", "c", "sim", "meddra", "icd", "icpc", "m", "m_sim", "m_def" };
            //出力結果テーブル 各列の最小幅
            columnsWidth = new int[] { 60, 60, 60, 60, 60, 60, 60, 60, 60, 60 };

            //出力項目 チェックボックス
            outSettings.Add(out0);
            // outSettings[i] is the checkbox for labels[i], so the order out0 to out9 must follow
            // labels. bgWorker_RunWorkerCompleted maps checkbox i to grid column i + 2.
            outSettings.Add(out1);
            outSettings.Add(out2);
            outSettings.Add(out3);
            outSettings.Add(out4);
            outSettings.Add(out5);
            outSettings.Add(out6);
            outSettings.Add(out7);
            outSettings.Add(out8);
            outSettings.Add(out9);
        }

        /// <summary>
        /// Returns the rendered single-line size of text in the given typeface and size. The brush
        /// is there only to satisfy FormattedText's constructor. Used for the line-number column
        /// width.
        /// </summary>
        private Size MeasureString(string text, double fontSize, string typeFace)
        {
            FormattedText ft = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(typeFace), fontSize, System.Windows.Media.Brushes.White);

            return new Size(ft.Width, ft.Height);
        }

        /// <summary>
        /// Points the lookup fields at dictSet's own lists and maps by reference, so the set and
        /// the fields share the same objects. medDict and medicine are not touched.
        /// </summary>
        private void codeDict_Set(DictionarySet dictSet)
        {
            dict = dictSet.dict;
            codeDict = dictSet.codeDict;
            meddra = dictSet.meddra;
            icdCode = dictSet.icdCode;
            icpcCode = dictSet.icpcCode;
        }


        /// <summary>
        /// Builds a DictionarySet from the embedded DICT.txt (default) or from userDict.txt in the
        /// working directory (user). Any exception, including a missing file, is logged and turns
        /// into a null result. medDict and medicine are created empty here and stay empty.
        /// </summary>
        private DictionarySet codeDict_Read(string type)
        {//辞書ファイル読込
            /*
            読込，編集後のDictionarySet型を返す
            
             */
            try
            {
                // All seven collections are created before reading, so a successful result never
                // has null members, even when the file has no usable rows.
                DictionarySet dictSet = new DictionarySet();
                dictSet.codeDict = new List<string>();
                dictSet.dict = new List<string>();
                dictSet.icdCode = new Dictionary<string, string>();
                dictSet.icpcCode = new Dictionary<string, string>();
                dictSet.medDict = new List<string>();
                dictSet.meddra = new Dictionary<string, string>();
                dictSet.medicine = new Dictionary<string, string>();

                string filename = "DICT.txt";
                Assembly myAssembly = Assembly.GetExecutingAssembly();//読み込みファイル用

                String strText = "";
                System.IO.Stream resStream;

                // Any type other than user reads the embedded DICT.txt.
                if (type == "user")
                {
                    filename = "userDict.txt";
                    // If userDict.txt is missing or cannot be read, an error is logged and null is
                    // returned. The constructor then disables the user radio button, so
                    // dictSet_user stays unused.
                    resStream = new System.IO.FileStream(System.IO.Directory.GetCurrentDirectory() + "/" + filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                }
                else//"default"
                {
                    // SYN.txt's expressions join dictSet.dict, which codeDict_Set makes the dict
                    // that mecab_GetResult checks for its B/I feature.
                    dictSet.dict.AddRange(IOFunc.read_resource("SYN.txt", true));
                    // The resource name is the GridTestWPF namespace prefix followed by the file
                    // name.
                    resStream = myAssembly.GetManifestResourceStream("GridTestWPF." + filename);
                }

                // UTF-8 without a BOM. The StreamReader overload used below still detects and
                // skips a BOM when the file has one.
                System.Text.Encoding enc = new System.Text.UTF8Encoding(false);//BOM抜き

                using (System.IO.StreamReader sr = new System.IO.StreamReader(resStream, enc))
                {
                    while ((strText = sr.ReadLine()) != null)
                    {
                        if (strText != "")
                        {
                            // Converted to full-width, as mecab_GetResult does with its input, so
                            // dictionary words and tokens compare in the same width.
                            strText = Microsoft.VisualBasic.Strings.StrConv(strText, Microsoft.VisualBasic.VbStrConv.Wide, 0);
                            string[] codeData = strText.Split(new char[] { '\t' });
                            // Only rows with exactly four columns count: the word, then the values
                            // stored in meddra, icdCode and icpcCode. Rows with any other column
                            // count are skipped without logging.
                            if (codeData.Length == 4)
                            {
                                // dict keeps each word once for prefix search, while codeDict gets
                                // every row. A repeated word can therefore appear several times in
                                // codeDict, where codeDict_Check sees the copies as extra
                                // candidates with the same score.
                                if (!dictSet.dict.Contains(codeData[0]))
                                {
                                    dictSet.dict.Add(codeData[0]);
                                }
                                dictSet.codeDict.Add(codeData[0]);
                                if (codeData[1] != "")
                                {
                                    // A repeated word keeps the code of its last row that has one.
                                    dictSet.meddra[codeData[0]] = codeData[1];
                                }
                                if (codeData[2] != "")
                                {
                                    dictSet.icdCode[codeData[0]] = codeData[2];
                                }
                                if (codeData[3] != "")
                                {
                                    dictSet.icpcCode[codeData[0]] = codeData[3];
                                }
                            }
                        }
                    }

                    sr.Close();
                }
                return dictSet;
            }
            catch (Exception ex)
            {
                //エラーログ出力
                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：codeDict_Set()\r\n" + ex.Message, true);
                return null;
            }
        }


        /// <summary>
        /// Finds the entry of checkDict closest to source. Candidates are entries sharing at least
        /// one character with source, gathered once per character, so one entry can appear several
        /// times. Each candidate scores the LevenshteinFunc result divided by the longer length.
        /// The lowest score strictly below 1 wins, and the first of equal scores is kept. Example:
        /// source 頭痛 against a 3-character candidate at distance 1 scores 1/3. A 2-character
        /// candidate at distance 2 scores 1 and is never picked. Empty source or no candidate under
        /// 1 returns an empty string.
        /// </summary>
        private string codeDict_Check(string source, List<string> checkDict)
        {//辞書チェック
            List<string> checkWord = new List<string>();
            foreach (char ch in source)
            {
                // Searching the whole list once per character makes the cost roughly the source
                // length times the dictionary size.
                checkWord.AddRange(checkDict.FindAll(dictW => dictW.IndexOf(ch) >= 0).ToArray());
            }

            string returnD = "";
            //編集距離
            double dLast = 1;
            foreach (string checkW in checkWord)
            {
                double distance_res = MedNLPAddIn.LevenshteinFunc.ComputeLevenshteinDistance(source, checkW);
                double max_length_cs = Math.Max(source.Length, checkW.Length);
                //文字数の差を減らした値で類似度なので、本来は逆数（引き算）
                double transVal = distance_res / max_length_cs;
                if (transVal < dLast)
                {
                    dLast = transVal;
                    returnD = checkW;
                }
            }
            return returnD;
        }


        /// <summary>
        /// Turns one tagged span into display values. A category starting with c gives six strings:
        /// the span (bracketed by suffix), the matched codeDict word, its MedDRA, ICD and ICPC
        /// codes, and the category c. Any other category gives three strings: the span, the matched
        /// medDict word and its general name. Each value after the span is prefixed with the
        /// earlier showRes value under the same key plus ", ". The caller writes these back,
        /// building one growing list per key for the line.
        /// </summary>
        private string[] result_Format(string outputType, string outputStc, Dictionary<string, string> showRes)
        {//CRFecute結果 → 結果表示一行
            // Only the first character decides the branch, and any category not starting with c is
            // treated as medicine.
            if (outputType.StartsWith("c"))
            {
                string[] codeCheckRes = new string[6];
                //辞書チェック類似度
                string codeDictWord = codeDict_Check(outputStc, codeDict);
                //類似度
                if (showRes.ContainsKey("sim"))
                {
                    // Example: an earlier sim of 頭痛 and a new match 発熱 give 頭痛, 発熱.
                    codeCheckRes[1] = showRes["sim"] + ", " + codeDictWord;
                }
                else
                {
                    codeCheckRes[1] = codeDictWord;
                }
                //MedDRA
                string meddraWord = "";
                // A word with no code in a column leaves an empty string, which is still appended.
                // This keeps positions in the sim, meddra, icd and icpc lists aligned: a first
                // span with no ICD code and a second with code X give an icd value of ", X".
                if (meddra.ContainsKey(codeDictWord))
                {
                    meddraWord = meddra[codeDictWord];
                }
                if (showRes.ContainsKey("meddra"))
                {
                    codeCheckRes[2] = showRes["meddra"] + ", " + meddraWord;
                }
                else
                {
                    codeCheckRes[2] = meddraWord;
                }
                //ICDコード
                string icdWord = "";
                if (icdCode.ContainsKey(codeDictWord))
                {
                    icdWord = icdCode[codeDictWord];
                }
                if (showRes.ContainsKey("icd"))
                {
                    codeCheckRes[3] = showRes["icd"] + ", " + icdWord;
                }
                else
                {
                    codeCheckRes[3] = icdWord;
                }
                //ICPCコード
                string icpcWord = "";
                if (icpcCode.ContainsKey(codeDictWord))
                {
                    icpcWord = icpcCode[codeDictWord];
                }
                if (showRes.ContainsKey("icpc"))
                {
                    codeCheckRes[4] = showRes["icpc"] + ", " + icpcWord;
                }
                else
                {
                    codeCheckRes[4] = icpcWord;
                }



                // Every c is removed, so a category cn leaves n and selects the angle brackets. A
                // bare c, or any unlisted suffix, leaves the span unbracketed.
                outputType = outputType.Replace("c", "");
                switch (outputType)
                {
                    case "n":
                        codeCheckRes[0] = "＜" + outputStc + "＞";
                        break;
                    case "s":
                        codeCheckRes[0] = "｛" + outputStc + "｝";
                        break;
                    case "f":
                        codeCheckRes[0] = "（" + outputStc + "）";
                        break;
                    default:
                        codeCheckRes[0] = outputStc;
                        break;
                }


                // Returned as the category, so the caller files every symptom variant under the
                // single key c that labels contains.
                codeCheckRes[5] = "c";
                return codeCheckRes;
            }
            else//m
            {
                // No category is returned for medicine, so the caller keeps the category as
                // tagged. The span only reaches the grid when that category is exactly m.
                string[] medCheckRes = new string[3];
                //辞書チェック類似度
                medCheckRes[0] = outputStc;
                // Matched against medDict, which comes from MEDICINE.txt and doesn't change with
                // the selected dictionary.
                string medDictWord = codeDict_Check(outputStc, medDict);
                if (showRes.ContainsKey("m_sim"))
                {
                    medCheckRes[1] = showRes["m_sim"] + ", " + medDictWord;
                }
                else
                {
                    medCheckRes[1] = medDictWord;
                }
                //薬品一般名
                string medName = "";
                if (medicine.ContainsKey(medDictWord))
                {
                    medName = medicine[medDictWord];
                }
                if (showRes.ContainsKey("m_def"))
                {
                    medCheckRes[2] = showRes["m_def"] + ", " + medName;
                }
                else
                {
                    medCheckRes[2] = medName;
                }
                //リターン
                return medCheckRes;
            }
        }



        /// <summary>
        /// Tokenises one input line and returns one tab-separated feature row per token, also
        /// writing the same rows to test.txt for crf_test. Each row holds the surface, category,
        /// subtype, reading, the B/I/O dictionary tag, the character type, the last character and a
        /// fixed O. Returns null when every analyzer returns an empty string or any step throws; a
        /// throw is logged.
        /// </summary>
        private string[] mecab_GetResult(string stc)
        {//「センテンス」一文字区切り形式を返す
            try
            {
                string zenkakuStc = Microsoft.VisualBasic.Strings.StrConv(stc, Microsoft.VisualBasic.VbStrConv.Wide, 0);// '半角文字を全角に変換

                string results = "";
                // XP machines try the XP wrapper first and others try MecabFunc. An empty result
                // falls through to the 64-bit wrapper and then the XP wrapper, so on XP that
                // wrapper can be called twice.
                if (osInformation == "XP")
                {
                    results = MedNLPAddIn.MecabFuncForXP.Analyze(zenkakuStc);
                }
                else
                {
                    results = MedNLPAddIn.MecabFunc.Analyze(zenkakuStc);
                }
                if (results == "")
                {
                    results = MedNLPAddIn.MecabFuncFor64bit.Analyze(zenkakuStc);
                }

                
                if (results == "")
                {
                    results = MedNLPAddIn.MecabFuncForXP.Analyze(zenkakuStc);
                }

                if(results != "")
                {
                    // The analyzer output has one token per line and ends with an EOS line;
                    // anything after EOS is ignored.
                    string[] mecabResult = results.Split(new char[] { '\n' });
                    int oldIdx = 0;
                    List<string> crfTestResult = new List<string>();
                    string mecabTxt = "";
                    List<string> wordUnionsCheck = new List<string>();
                    for (int i = 0; i < mecabResult.Length; i++)
                    {
                        string mecabLine = mecabResult[i];
                        if (mecabLine.StartsWith("EOS"))
                        {
                            break;
                        }
                        // The next token's surface feeds the dictionary prefix test below. For the
                        // last token it ends up empty, as it does whenever wordData_Make gives
                        // null.
                        string nextValue = "";
                        if (i + 1 < mecabResult.Length)
                        {
                            nextValue = mecabResult[i + 1];
                        }
                        // Blank lines, such as the one after a trailing newline, are skipped
                        // without producing a row.
                        if ((mecabLine != "") && (!mecabLine.StartsWith("EOS")))
                        {
                            MedNLPAddIn.WordData wd = MedNLPAddIn.MecabFunc.wordData_Make(mecabLine);
                            
                            //次単語
                            MedNLPAddIn.WordData nextWord = MedNLPAddIn.MecabFunc.wordData_Make(nextValue);
                            if(nextWord != null)
                            {
                                nextValue = nextWord.InputWord;
                            }
                            else
                            {
                                nextValue = "";
                            }
                            //開始位置
                            oldIdx = zenkakuStc.IndexOf(wd.InputWord, oldIdx);
                            wd.startIdx = oldIdx;

                            //"digit","number","hangul","kanji","hiragana","katakana","latin","symbol"
                            string wType = MedNLPAddIn.CheckFunc.check_Type(wd.InputWord);
                            if (wd.Category == "記号")
                            {
                                if (wd.Subtyping != "アルファベット")
                                {
                                    wType = "symbol";
                                }
                                else
                                {
                                    wType = "latin";
                                }
                            }
                            else if ((wd.Category == "名詞") && (wd.Subtyping == "数"))
                            {
                                wType = "digit";
                            }


                            // B/I/O feature against dict; wordUnionsCheck holds what remains of
                            // dictionary entries begun at an earlier B. Example with the entry
                            // 頭が痛い and tokens 頭, が, 痛い: 頭 plus the next token が is a prefix, so 頭
                            // gets B and the remainder が痛い is kept. が matches that remainder, gets
                            // I, and leaves 痛い. 痛い matches, gets I, and the now empty remainder is
                            // dropped.
                            string BI = "O";
                            bool findStc = false;
                            try
                            {
                                //重複削除
                                if((wordUnionsCheck != null) && (wordUnionsCheck.Count > 0))
                                {
                                    // Walks backwards so RemoveAt doesn't shift entries not yet
                                    // visited. Remainders that don't start with this token are
                                    // dropped, so after a miss the list is empty and the B test
                                    // below starts fresh.
                                    for(int cnt = wordUnionsCheck.Count - 1; 0 <= cnt;cnt--)
                                    {
                                        if (!wordUnionsCheck[cnt].StartsWith(wd.InputWord))
                                        {
                                            wordUnionsCheck.RemoveAt(cnt);
                                        }
                                        else
                                        {
                                            findStc = true;
                                            wordUnionsCheck[cnt] = wordUnionsCheck[cnt].Substring(wd.InputWord.Length);
                                            if (wordUnionsCheck[cnt] == "")
                                            {
                                                wordUnionsCheck.RemoveAt(cnt);
                                            }
                                        }
                                    }
                                    if (findStc)
                                    {
                                        BI = "I";
                                    }
                                }
                                
                                //語句繋がりチェック
                                if (!findStc)
                                {
                                    // The prefix includes the next token's text, so an entry made
                                    // of this token alone matches only when there is no next
                                    // token. New spans are looked for only when the token didn't
                                    // continue an open one.
                                    wordUnionsCheck = dict.FindAll(dictW => dictW.StartsWith(wd.InputWord + nextValue));
                                    if ((wordUnionsCheck != null) && (wordUnionsCheck.Count > 0))
                                    {
                                        BI = "B";
                                        for (int cnt = wordUnionsCheck.Count - 1; 0 <= cnt; cnt--)
                                        {
                                            // Keeps only the part after this token, which the next
                                            // token must start with to get I.
                                            wordUnionsCheck[cnt] = wordUnionsCheck[cnt].Substring(wd.InputWord.Length);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：Mecab語句繋がりチェック\r\n" + ex.Message, true);
                            }



                            // Substring(Length - 1) takes the last character of the surface and
                            // throws on an empty surface. The outer catch then logs the error and
                            // the whole line returns null.
                            crfTestResult.Add(wd.InputWord + "\t" + 
                                                wd.Category + "\t" + 
                                                wd.Subtyping + "\t" +
                                                wd.Reading + "\t" + 
                                                BI + "\t" +
                                                wType + "\t" +
                                                wd.InputWord.Substring(wd.InputWord.Length - 1, 1) + "\t" + 
                                                "O" + "\n");
                            // mecabTxt repeats each row for the file. bgWorker_DoWork only
                            // null-checks the returned array, so crf_test works from the file
                            // contents.
                            mecabTxt = mecabTxt + wd.InputWord + "\t" + wd.Category + "\t" + wd.Subtyping + "\t" + wd.Reading + "\t" + BI + "\t" + wType + "\t" + wd.InputWord.Substring(wd.InputWord.Length - 1, 1) + "\t" + "O" + "\n";
                            oldIdx++;
                        }
                    }

                    string nowPath = System.IO.Directory.GetCurrentDirectory();
                    // Written for each sentence. bgWorker_DoWork runs crf_test on test.txt right
                    // after this returns, so the two steps must stay in this order on one thread.
                    IOFunc.write_file(nowPath + "\\test.txt", mecabTxt, false);
                    return crfTestResult.ToArray();
                }
            }
            catch (Exception ex)
            {
                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：mecab_GetResult()\r\n" + ex.Message, true);
            }
            return null;
        }


        /// <summary>
        /// Restores the corpus radio from the saved setting: medical checks radio_corpusM, and any
        /// other value checks radio_corpusP. It then detects the OS for mecab_GetResult and logs
        /// the result.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //１回前のコーパス値を保持
            if (GridTestWPF.Properties.Settings.Default.Corpus == "medical")
            {
                radio_corpusM.IsChecked = true;
                radio_corpusP.IsChecked = false;
            }
            else
            {
                radio_corpusM.IsChecked = false;
                radio_corpusP.IsChecked = true;
            }





            //OS情報チェック
            OperatingSystem os = System.Environment.OSVersion;

            // プラットフォーム ID を調べる。
            switch (os.Platform)
            {
                case PlatformID.Win32Windows:
                    System.Console.WriteLine("OSは Windows 95 以降です。");
                    if (os.Version.Major >= 4)
                    {
                        switch (os.Version.Minor)
                        {
                            case 0: // Windows 95 ベース
                                System.Console.WriteLine("OSは Windows 95 です。");
                                break;
                            case 10: // Windows 98 ベース
                                System.Console.WriteLine("OSは Windows 98 です。");
                                break;
                            case 90: // Windows Me ベース
                                System.Console.WriteLine("OSは Windows Me です。");
                                break;
                        }
                    }
                    break;

                // Only this branch sets osInformation: version 5.1 gives XP, 6.0 gives Vista and
                // 6.1 gives 7. Every other version leaves it empty, which makes mecab_GetResult
                // try MecabFunc first.
                case PlatformID.Win32NT:
                    System.Console.WriteLine("OSは Windows NT 以降です。");
                    switch (os.Version.Major)
                    {
                        case 3: // Windows NT 3
                            switch (os.Version.Minor)
                            {
                                case 0: // Windows NT 3 ベース
                                    System.Console.WriteLine("OSは Windows NT 3 です。");
                                    break;
                                case 1: // Windows NT 3.1 ベース
                                    System.Console.WriteLine("OSは Windows NT 3.1 です。");
                                    break;
                                case 5: // Windows NT 3.5 ベース
                                    System.Console.WriteLine("OSは Windows NT 3.5 です。");
                                    break;
                                case 51: // Windows NT 3.51 ベース
                                    System.Console.WriteLine("OSは Windows NT 3.51 です。");
                                    break;
                            }
                            break;
                        case 4: // Windows NT 4 ベース
                            if (os.Version.Minor == 0)
                            {
                                System.Console.WriteLine("OSは Windows NT 4.0 です。");
                            }
                            break;
                        case 5:
                            switch (os.Version.Minor)
                            {
                                case 0: // Windows 2000 ベース
                                    System.Console.WriteLine("OSは Windows 2000 です。");
                                    break;
                                case 1: // Windows XP ベース
                                    System.Console.WriteLine("OSは Windows XP です。");
                                    osInformation = "XP";
                                    break;
                                case 2: // Windows Server 2003 ベース
                                    System.Console.WriteLine("OSは Windows Server 2003 です。");
                                    break;
                            }
                            break;
                        case 6:
                            switch (os.Version.Minor)
                            {
                                case 0: // Windows Vista または Windows Server 2008 です
                                    System.Console.WriteLine("OSは Windows Vista");
                                    System.Console.WriteLine(" または Windows Server 2008 です。");
                                    osInformation = "Vista";
                                    break;
                                case 1: // Windows 7 または Windows Server 2008 R2 です
                                    System.Console.WriteLine("OSは Windows 7");
                                    System.Console.WriteLine(" または Windows Server 2008 R2 です。");
                                    osInformation = "7";
                                    break;
                            }
                            break;
                    }
                    break;

                case PlatformID.Win32S: // Windows 3.1 ベース
                    System.Console.WriteLine("OSは Win32s です。");
                    break;

                case PlatformID.WinCE: // Windows CE
                    System.Console.WriteLine("OSは Windows CE です。");
                    break;

                case PlatformID.Unix: // X Window System ベース
                    System.Console.WriteLine("OSは Unix です。");
                    break;

                case PlatformID.Xbox: // xBox 360 ベース
                    System.Console.WriteLine("開発プラットフォームは Xbox 360 です。");
                    break;

                case PlatformID.MacOSX: // Mac
                    System.Console.WriteLine("OSは Macintosh です。");
                    break;

                default:
                    System.Console.WriteLine("（不明）");
                    break;
            }

            // The log records an empty value for versions outside the three recognised ones.
            IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tosInformation：" + osInformation, true);
        }

        /// <summary>
        /// 出力結果表示テーブル
        /// </summary>
        private void dataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Runs once per ExtractResult property whenever ItemsSource is set. Columns at display
            // positions 2 to 11 take columnsWidth[DisplayIndex - 2], so date through medGen line
            // up with labels t through m_def. Header colours group the columns: date beige,
            // hospital misty rose, symptom columns sky blue, medicine columns pale green. A new
            // Style is built on each call because each header gets its own background.
            Style cssColumnHeader = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));

            switch (e.PropertyName)
            {
                case "lineNum":
                    e.Column.Header = "行番号";
                    e.Column.DisplayIndex = 0;
                    // The width is the wider of the header text and the digits of lineCount, plus
                    // 10 px. Example: after 100 input lines lineCount is 101, so three digits are
                    // measured against the header.
                    e.Column.Width = Math.Max((int)(MeasureString("行番号", dataGrid.FontSize, "Meiryo").Width), (int)(MeasureString(lineCount.ToString(), dataGrid.FontSize, "Meiryo").Width)) + 10;
                    break;
                case "input":
                    e.Column.Header = "入力文字列";
                    e.Column.DisplayIndex = 1;
                    e.Column.Width = 150;
                    break;
                case "date":
                    e.Column.Header = "日時";
                    e.Column.DisplayIndex = 2;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.Beige)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "hospital":
                    e.Column.Header = "医院";
                    e.Column.DisplayIndex = 3;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.MistyRose)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "symp":
                    e.Column.Header = "症状";
                    e.Column.DisplayIndex = 4;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "simSymp":
                    e.Column.Header = "類似表現";
                    e.Column.DisplayIndex = 5;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "meddra":
                    e.Column.Header = "MedDRA";
                    e.Column.DisplayIndex = 6;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "icd":
                    e.Column.Header = "ICDコード";
                    e.Column.DisplayIndex = 7;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "icpc":
                    e.Column.Header = "ICPCコード";
                    e.Column.DisplayIndex = 8;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.LightSkyBlue)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "med":
                    e.Column.Header = "投薬";
                    e.Column.DisplayIndex = 9;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.PaleGreen)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "medExp":
                    e.Column.Header = "薬品該当表現";
                    e.Column.DisplayIndex = 10;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.PaleGreen)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;
                case "medGen":
                    e.Column.Header = "薬品一般名";
                    e.Column.DisplayIndex = 11;
                    e.Column.Width = columnsWidth[e.Column.DisplayIndex - 2];
                    cssColumnHeader.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, new SolidColorBrush(System.Windows.Media.Colors.PaleGreen)));
                    e.Column.HeaderStyle = cssColumnHeader;
                    break;

                default:
                    // Any property without a case here stops column generation, so a new
                    // ExtractResult property needs its own case.
                    throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Window_Closed イベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {//ウィンドウを閉じたとき

            try
            {
                // Removes each extracted file if present, plus the .tmp files beside both models.
                // An exception stops the remaining deletions and is logged instead of the
                // normal-exit line.
                if (System.IO.File.Exists(exeFile))
                {
                    System.IO.File.Delete(exeFile);
                }
                if (System.IO.File.Exists(modelFile))
                {
                    System.IO.File.Delete(modelFile);
                }
                if (System.IO.File.Exists(modelFile + ".tmp"))
                {
                    System.IO.File.Delete(modelFile + ".tmp");
                }
                if (System.IO.File.Exists(dllFile))
                {
                    System.IO.File.Delete(dllFile);
                }
                if (System.IO.File.Exists(modelFile_toubyouki))
                {
                    System.IO.File.Delete(modelFile_toubyouki);
                }
                if (System.IO.File.Exists(modelFile_toubyouki + ".tmp"))
                {
                    System.IO.File.Delete(modelFile_toubyouki + ".tmp");
                }
                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tシステム正常終了", true);
            }
            catch (Exception ex)
            {
                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：Window_Closed()\r\n" + ex.Message, true);
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        private void button_processStart_Click(object sender, RoutedEventArgs e)
        {//処 理 フ ロ ー
            try
            {
                // Shows the wait overlay, which bgWorker_RunWorkerCompleted later fades and hides.
                label_waitpanelBack.Opacity = 1;
                label_waitpanelBack.Visibility = System.Windows.Visibility.Visible;
                panel_wait.Visibility = System.Windows.Visibility.Visible;

                //バックワーカー起動
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
                bgWorker.WorkerSupportsCancellation = true;
                // Control values are read here on the UI thread and passed as an object array. The
                // array holds the corpus choice (true selects modelFile_toubyouki), the input
                // text, and the grid font size used for width measurement.
                bgWorker.RunWorkerAsync(new object[] { radio_corpusP.IsChecked.Value, textBox1.Text, dataGrid.FontSize });
            }
            catch (Exception ex)
            {
                label_waitpanelBack.Opacity = 1;
                label_waitpanelBack.Visibility = System.Windows.Visibility.Visible;

                IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：button_processStart_Click()\r\n" + ex.Message, true);
            }
        }


        /// <summary>
        /// バックワーカー完了イベントハンドラ
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            //処理キャンセルでないときにのみ実行
            if (!e.Cancelled)
            {
                //resultの結果がListの場合、DataGridに表示
                List<ExtractResult> result = (List<ExtractResult>)e.Result;
                // A cancelled run has no Result, so the grid keeps its previous rows. Setting
                // ItemsSource regenerates the columns through dataGrid_AutoGeneratingColumn, which
                // reads columnsWidth as the worker just grew it.
                dataGrid.ItemsSource = result;

                System.Console.WriteLine("DataGrid設定");

                // Each generated column is cast to DataGridTextColumn and given wrapping, so the
                // newline-separated lists built in bgWorker_DoWork show as stacked lines.
                foreach (DataGridTextColumn col in dataGrid.Columns)
                {
                    Style elementStyle = new Style(typeof(TextBlock));
                    elementStyle.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));
                    col.ElementStyle = elementStyle;
                }


                //表示する出力項目を設定
                bool[] settings = new bool[labels.Length];
                // Applies the checkboxes to columns 2 to 11, skipping the first two columns. The
                // column collection order must match labels.
                for (int i = 0; i < settings.Length; i++)
                {
                    settings[i] = outSettings[i].IsChecked.Value;

                    if (settings[i])
                    {
                        dataGrid.Columns[i + 2].Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        dataGrid.Columns[i + 2].Visibility = System.Windows.Visibility.Collapsed;
                    }
                }




            }

            // This also runs for a cancelled run, so the overlay is dismissed either way.
            textBlock_wait.Visibility = System.Windows.Visibility.Collapsed;
            panel_wait.Visibility = System.Windows.Visibility.Collapsed;

            // Fades label_waitpanelBack from opacity 1 to 0 over 600 ms; Animation_Completed then
            // collapses it.
            storyboard = new System.Windows.Media.Animation.Storyboard();

            //プログレスウインドウ 消去
            System.Windows.Media.Animation.DoubleAnimation fadeOut = new System.Windows.Media.Animation.DoubleAnimation();
            fadeOut.To = 0;//終わる時の値
            fadeOut.From = 1;//始まる時の値
            fadeOut.Duration = new Duration(TimeSpan.FromMilliseconds(600));//時間(ms)

            System.Windows.Media.Animation.Storyboard.SetTarget(fadeOut, label_waitpanelBack);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(fadeOut, new PropertyPath(System.Windows.UIElement.OpacityProperty));

            storyboard.Children.Add(fadeOut);
            storyboard.Completed += new EventHandler(Animation_Completed);

            //アニメーション 開始
            storyboard.Begin();
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and reads the passed arguments and fields, never controls.
            // It sets selectedModel and lineCount, grows columnsWidth, and returns the rows as
            // e.Result. Lines that fail are logged and left out of the results.
            object[] args = (object[])e.Argument;
            
            //医療モデルか闘病記モデルか
            if ((bool)args[0])
            {
                selectedModel = modelFile_toubyouki;
            }
            else
            {
                selectedModel = modelFile;
            }

            //入力テキスト処理
            lineCount = 1;
            // Windows line ends are normalised before splitting. Empty lines are skipped but still
            // counted, so lineNum matches the line's position in the text box.
            string[] inputStc = ((string)args[1]).Replace("\r\n", "\n").Split(new char[] { '\n' });
            List<ExtractResult> results = new List<ExtractResult>();
            foreach (string stcFormat in inputStc)
            {
                if (stcFormat != "")
                {
                    // Produces test.txt as a side effect; crf_test below reads that file.
                    string[] mecabStc = mecab_GetResult(stcFormat);
                    ///////////中断チェック
                    if (bgWorker.CancellationPending)
                    {
                        // Cancellation returns without setting Result, and the completed handler
                        // sees Cancelled and leaves the grid unchanged.
                        e.Cancel = true;
                        return;
                    }
                    //////////
                    if (mecabStc != null)
                    {
                        //CRFで使うファイル生成
                        Dictionary<string, string> showResult = new Dictionary<string, string>();



                        try
                        {
                            //CRFテスト
                            Process crfProcess = new Process();
                            // crf_test runs in the working directory, with the model path made
                            // relative by stripping that directory and a slash. For modelFile this
                            // gives -m medmodel test.txt. Its whole standard output is read as
                            // UTF-8 before parsing.
                            crfProcess.StartInfo.WorkingDirectory = System.IO.Directory.GetCurrentDirectory();
                            crfProcess.StartInfo.FileName = exeFile;
                            crfProcess.StartInfo.Arguments = "-m " + selectedModel.Replace(crfProcess.StartInfo.WorkingDirectory + "/", "") + " test.txt";
                            crfProcess.StartInfo.CreateNoWindow = true;
                            crfProcess.StartInfo.UseShellExecute = false;
                            crfProcess.StartInfo.RedirectStandardOutput = true;
                            crfProcess.StartInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding("UTF-8");
                            // ReadToEnd returns only when crf_test closes its output, so this
                            // thread waits for the tagger on each line.
                            crfProcess.Start();
                            string crfOutput = crfProcess.StandardOutput.ReadToEnd();
                            crfProcess.Close();
                            crfOutput = crfOutput.Replace("\r\n", "\n");
                            string[] crfTest_res = crfOutput.Split(new char[] { '\n' });

                            //CRF結果を解析
                            string symp = "";
                            // symp collects the surfaces of the current span and category holds
                            // its label. Together they form the pending entity that is flushed
                            // into showResult.
                            string category = "";
                            if (crfTest_res != null)//CRF結果確認
                            {
                                foreach (string cResult in crfTest_res)
                                {
                                    ///////////中断チェック
                                    if (bgWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                    //////////
                                    if (cResult != "")
                                    {
                                        string[] crfColumns = cResult.Split(new char[] { '\t' });
                                        if (crfColumns.Length > 0)
                                        {
                                            // The last column is crf_test's predicted tag. O ends
                                            // any open span, and any other tag extends one.
                                            if (crfColumns[crfColumns.Length - 1] != "O")
                                            {
                                                // A "B-" tag closes the entity collected so far and
                                                // opens a new one. The label after '-' becomes the
                                                // category; a tag with no '-' makes tagParts[1] throw,
                                                // and the catch logs it and drops the token.
                                                if (crfColumns[crfColumns.Length - 1].StartsWith("B"))
                                                {
                                                    string[] resFormat;
                                                    try
                                                    {
                                                        //Twitter対応 終わり方要素で当てはめを変える
                                                        if (symp != "")
                                                        {
                                                            //症状結果チェック
                                                            if (category.StartsWith("c"))
                                                            {
                                                                // A c-span is replaced by its bracketed form and the
                                                                // similarity and code lists are rewritten. category
                                                                // becomes c, so the span joins the c list below.
                                                                resFormat = result_Format(category, symp, showResult);
                                                                if (resFormat.Length > 5)
                                                                {
                                                                    symp = resFormat[0];
                                                                    showResult["sim"] = resFormat[1];
                                                                    showResult["meddra"] = resFormat[2];
                                                                    showResult["icd"] = resFormat[3];
                                                                    showResult["icpc"] = resFormat[4];
                                                                    category = resFormat[5];
                                                                }
                                                            }
                                                            else if (category.StartsWith("m"))
                                                            {
                                                                resFormat = result_Format(category, symp, showResult);
                                                                if (resFormat.Length > 2)
                                                                {
                                                                    symp = resFormat[0];
                                                                    showResult["m_sim"] = resFormat[1];
                                                                    showResult["m_def"] = resFormat[2];
                                                                }
                                                            }
                                                            //辞書へ追加
                                                            if (showResult.ContainsKey(category))//辞書へ既に登録あり
                                                            {
                                                                //読込番号、条件は改行。
                                                                showResult[category] = showResult[category] + ", " + symp;
                                                            }
                                                            else
                                                            {
                                                                // The first span of a category creates the entry,
                                                                // and later ones are appended after ", " by the
                                                                // branch above. Two symptoms on one line can thus
                                                                // give c = 頭痛, 発熱.
                                                                showResult.Add(category, symp);
                                                            }

                                                        }
                                                        string[] tagParts = crfColumns[crfColumns.Length - 1].Split(new char[] { '-' });
                                                        // Example: B-m gives category m. symp restarts
                                                        // empty, and this token's surface is appended just
                                                        // below.
                                                        category = tagParts[1];
                                                        symp = "";
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：CRF後コードチェック\r\n" + ex.Message, true);
                                                    }
                                                }
                                                symp = symp + crfColumns[0];
                                            }
                                            else
                                            {
                                                // An O tag flushes the pending span the same way a B
                                                // tag does, then clears both fields so the next
                                                // token starts fresh.
                                                if (symp != "")
                                                {
                                                    string[] resFormat;
                                                    //最後のはずだが・・・
                                                    if (category.StartsWith("c"))
                                                    {
                                                        resFormat = result_Format(category, symp, showResult);
                                                        symp = resFormat[0];
                                                        showResult["sim"] = resFormat[1];
                                                        showResult["meddra"] = resFormat[2];
                                                        showResult["icd"] = resFormat[3];
                                                        showResult["icpc"] = resFormat[4];
                                                        category = resFormat[5];
                                                    }
                                                    else if (category.StartsWith("m"))
                                                    {
                                                        resFormat = result_Format(category, symp, showResult);
                                                        symp = resFormat[0];
                                                        showResult["m_sim"] = resFormat[1];
                                                        showResult["m_def"] = resFormat[2];
                                                    }
                                                    //辞書へ追加
                                                    if (showResult.ContainsKey(category))//辞書へ既に登録あり
                                                    {
                                                        //読込番号、条件は改行。
                                                        showResult[category] = showResult[category] + ", " + symp;
                                                    }
                                                    else
                                                    {
                                                        showResult.Add(category, symp);
                                                    }
                                                    category = "";
                                                    symp = "";
                                                }
                                            }
                                        }//結果解析
                                    }
                                }
                                // Flushes a span that runs to the end of crf_test's output with no
                                // closing O.
                                if (symp != "")
                                {
                                    try
                                    {
                                        string[] resFormat;
                                        //症状結果チェック
                                        if (category.StartsWith("c"))
                                        {
                                            resFormat = result_Format(category, symp, showResult);
                                            symp = resFormat[0];
                                            showResult["sim"] = resFormat[1];
                                            showResult["meddra"] = resFormat[2];
                                            showResult["icd"] = resFormat[3];
                                            showResult["icpc"] = resFormat[4];
                                            category = resFormat[5];
                                        }
                                        else if (category.StartsWith("m"))
                                        {
                                            resFormat = result_Format(category, symp, showResult);
                                            symp = resFormat[0];
                                            showResult["m_sim"] = resFormat[1];
                                            showResult["m_def"] = resFormat[2];
                                        }
                                        //辞書へ追加
                                        if (showResult.ContainsKey(category))//辞書へ既に登録あり
                                        {
                                            //読込番号、条件は改行。
                                            showResult[category] = showResult[category] + ", " + symp;
                                        }
                                        else
                                        {
                                            showResult.Add(category, symp);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：CRF後コードチェック2\r\n" + ex.Message, true);
                                    }



                                }


                            }//CRF結果



                            // One row is added per processed line even when nothing was tagged;
                            // its other fields then keep their defaults.
                            ExtractResult extResult = new ExtractResult();//表示用
                            extResult.input = stcFormat;
                            extResult.lineNum = lineCount;


                            // Copies each label's comma list into the row, one value per text
                            // line, and grows columnsWidth[j] to the widest value plus 20 px.
                            // Example: c = 頭痛, 発熱 splits into 頭痛 and " 発熱". The leading space is
                            // dropped and the value displays as two lines, each measured on its
                            // own.
                            for (int j = 0; j < labels.Length; j++)
                            {
                                ///////////中断チェック
                                if (bgWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                //////////
                                if (showResult.ContainsKey(labels[j]))
                                {
                                    //----列幅設定
                                    string[] resultValues = showResult[labels[j]].Split(new char[] { ',' });

                                    // Measured in Meiryo at the font size passed in args[2], so
                                    // the width is computed without reading dataGrid from this
                                    // thread.
                                    int colmWidth = (int)new FormattedText(resultValues[0], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Meiryo"), (double)args[2], System.Windows.Media.Brushes.White).Width + 20;
                                    string formatTxt = resultValues[0];
                                    for (int k = 1; k < resultValues.Length; k++)
                                    {
                                        while (resultValues[k].StartsWith(" "))
                                        {
                                            resultValues[k] = resultValues[k].Substring(1);
                                        }
                                        formatTxt = formatTxt + "\n" + resultValues[k];
                                        if (colmWidth < ((int)new FormattedText(resultValues[k], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Meiryo"), (double)args[2], System.Windows.Media.Brushes.White).Width + 20))
                                        {
                                            colmWidth = (int)new FormattedText(resultValues[k], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Meiryo"), (double)args[2], System.Windows.Media.Brushes.White).Width + 20;
                                        }
                                    }

                                    // The shared width only grows, so a wide value from an earlier
                                    // line or run keeps the column wide.
                                    if (columnsWidth[j] < colmWidth)
                                    {
                                        columnsWidth[j] = colmWidth;
                                    }
                                    //----列幅設定ここまで



                                    switch (labels[j])
                                    {
                                        // Labels map to ExtractResult fields: t to date, h to
                                        // hospital, c to symp, sim to simSymp, meddra, icd and
                                        // icpc to their namesakes, m to med, m_sim to medExp and
                                        // m_def to medGen.
                                        case "t": extResult.date = formatTxt; break;
                                        case "c": extResult.symp = formatTxt; break;
                                        case "sim": extResult.simSymp = formatTxt; break;
                                        case "meddra": extResult.meddra = formatTxt; break;
                                        case "icd": extResult.icd = formatTxt; break;
                                        case "icpc": extResult.icpc = formatTxt; break;
                                        case "h": extResult.hospital = formatTxt; break;
                                        case "m": extResult.med = formatTxt; break;
                                        case "m_sim": extResult.medExp = formatTxt; break;
                                        case "m_def": extResult.medGen = formatTxt; break;
                                    }
                                }
                            }

                            results.Add(extResult);

                        }
                        catch (Exception ex)
                        {
                            // A failure anywhere in the CRF step drops this line from the results,
                            // but the loop goes on with the next line.
                            IOFunc.write_file(errorLogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\tエラー：bgWorker_DoWork()\r\n" + ex.Message, true);
                        }
                        //CRFend
                    }//Mecabend
                }//thisLineend
                // Counted for every line, including empty and failed ones.
                lineCount++;
            }
            e.Result = results;
        }


        /// <summary>
        /// Stopping the storyboard removes the animated opacity, and resetting it to 1 leaves the
        /// overlay ready for the next run.
        /// </summary>
        private void Animation_Completed(object sender, EventArgs e)
        {
            storyboard.Stop();
            label_waitpanelBack.Visibility = System.Windows.Visibility.Collapsed;
            label_waitpanelBack.Opacity = 1;
        }


        /// <summary>
        /// Finds the column from the number in the control name, so checkbox outN maps to grid
        /// column N + 2, as in bgWorker_RunWorkerCompleted. It reads IsChecked rather than assuming
        /// a check, so it can serve unchecking as well.
        /// </summary>
        private void outCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox thisCheck = (CheckBox)sender;
            int num = int.Parse(thisCheck.Name.Replace("out", ""));
            // The guard tests that column num + 2 exists. Before the first run ItemsSource
            // is null and the handler does nothing; checkboxes set in XAML also fire before
            // dataGrid is created, hence the null test.
            if ((dataGrid != null) && (dataGrid.ItemsSource != null) && (dataGrid.Columns.Count > (num + 2)))
            {
                if (thisCheck.IsChecked.Value)
                {
                    dataGrid.Columns[num + 2].Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    dataGrid.Columns[num + 2].Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Exports the visible columns, in column collection order, with their headers as the first
        /// line. Cell text is read back from the generated row containers.
        /// </summary>
        private void button_Save_Click(object sender, RoutedEventArgs e)
        {
            //保存ダイアログ生成
            SaveFileDialog sfDlg = new SaveFileDialog();

            //拡張子付きファイル名
            sfDlg.Filter = "TSVファイル(*.tsv)|*.tsv" +
                                "|CSVファイル(*.csv)|*.csv";
            sfDlg.FilterIndex = 0;


            // Nothing is written when the dialog is cancelled.
            if ((bool)sfDlg.ShowDialog() == true)
            {
                string strWriteText = "";
                //ヘッダ
                {
                    string strLine = "";
                    for(int c=0;c<dataGrid.Columns.Count;c++)
                    {
                        if (dataGrid.Columns[c].Visibility == System.Windows.Visibility.Visible)
                        {
                            if (strLine != "")
                            {
                                strLine = strLine + "\t";
                            }
                            strLine = strLine + dataGrid.Columns[c].Header;
                        }
                    }
                    strWriteText = strLine + "\n";
                }

                

                //データ
                for (int i = 0; i < dataGrid.Items.Count; i++)
                {
                    string strLine = "";


                    for (int j = 0; j < dataGrid.Columns.Count; j++)
                    {
                        if (dataGrid.Columns[j].Visibility == System.Windows.Visibility.Visible)
                        {

                            // Row virtualisation is off on dataGrid (MainWindow.xaml), so
                            // ContainerFromIndex has a row for every item, even one scrolled out
                            // of view.
                            DataGridRow row = (DataGridRow)this.dataGrid.ItemContainerGenerator.ContainerFromIndex(i);
                            // GetCellContent gives the column's TextBlock, so the exported text is
                            // the displayed text, line breaks included.
                            string strText = ((System.Windows.Controls.TextBlock)dataGrid.Columns[j].GetCellContent(row)).Text;
                            // Every line-break form becomes a newline and then the full-width
                            // comma ，. A two-line cell 頭痛 / 発熱 is written as 頭痛，発熱, which keeps
                            // each row on one line and differs from the ASCII comma used as the
                            // CSV separator.
                            strText = strText.Replace("\r", "\n").Replace("\r\n", "\n").Replace("\n", "，");

                            if (strLine != "")
                            {
                                strLine = strLine + "\t";
                            }
                            strLine = strLine + strText;
                        }
                    }

                    strWriteText = strWriteText + strLine + "\n";
                }//dataGridデータ末尾


                // The format follows the chosen file name: a .tsv name keeps tabs, and any other
                // name gets every tab replaced by a comma. File.WriteAllText writes UTF-8.
                if (sfDlg.FileName.EndsWith(".tsv"))
                {
                    System.IO.File.WriteAllText(sfDlg.FileName, strWriteText);
                }
                else
                {
                    System.IO.File.WriteAllText(sfDlg.FileName, strWriteText.Replace("\t", ","));
                }
            }

        }
        
        private void button_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void button_minimum_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        /// <summary>
        /// Maximising and restoring swap which of the two buttons is shown, so only the one that
        /// applies is visible.
        /// </summary>
        private void button_maximum_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Maximized;

            button_normalSize.Visibility = System.Windows.Visibility.Visible;
            button_maximum.Visibility = System.Windows.Visibility.Collapsed;
        }
        private void button_normalSize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Normal;

            button_normalSize.Visibility = System.Windows.Visibility.Collapsed;
            button_maximum.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Loads the GIF from the application's pack resources into the PictureBox hosted in the
        /// WindowsFormsHost, then centres the host.
        /// </summary>
        private void WindowsFormsHost_Loaded(object sender, RoutedEventArgs e)
        {
            WindowsFormsHost WFH = (WindowsFormsHost)sender;
            System.Windows.Forms.PictureBox PicBox = (System.Windows.Forms.PictureBox)WFH.Child;
            StreamResourceInfo sri = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/MAinNLP;component/Resources/image_575102.gif"));
            PicBox.Image = System.Drawing.Image.FromStream(sri.Stream);
            //位置
            WFH.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            WFH.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

        }

        /// <summary>
        /// Saves the corpus choice so that Window_Loaded restores it at the next start: medical for
        /// radio_corpusM, patient otherwise.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //終了時処理

            //コーパス----------
            if ((bool)radio_corpusM.IsChecked)
            {
                GridTestWPF.Properties.Settings.Default.Corpus = "medical";
            }
            else
            {
                GridTestWPF.Properties.Settings.Default.Corpus = "patient";
            }
            GridTestWPF.Properties.Settings.Default.Save();
            //------------------
        }

        /// <summary>
        /// Only requests cancellation. bgWorker_DoWork notices it at its next CancellationPending
        /// check, so a crf_test call already running finishes first.
        /// </summary>
        private void button_processCancel_Click(object sender, RoutedEventArgs e)
        {
            if (bgWorker != null)
            {
                bgWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Switches the lookups to the user set; the comparison skips reassignment when the radio
        /// is checked again.
        /// </summary>
        private void radio_dictU_Checked(object sender, RoutedEventArgs e)
        {
            if (currentDict != "user")
            {
                currentDict = "user";

                //DICT.txt, userDict.txt読込
                codeDict_Set(dictSet_user);
            }
        }

        /// <summary>
        /// Switches back to the default set. The fields are read at lookup time, so the change
        /// affects every line processed after it.
        /// </summary>
        private void radio_dictD_Checked(object sender, RoutedEventArgs e)
        {
            if(currentDict != "default")
            {
                currentDict = "default";

                //DICT.txt, userDict.txt読込
                codeDict_Set(dictSet_default);
            }
        }


    }
}
