/*
 * Computes the edit distance between two strings: the least number of single-character insertions,
 * deletions and substitutions that turn one into the other. It fills a full (n+1)×(m+1) table, so
 * time and memory grow with the product of both lengths, and Min is its three-way minimum helper.
 */
using System;
using System.Linq;

namespace MedNLPAddIn
{
    /// <summary>
    /// レーベンシュタイン距離を求めるクラス
    /// </summary>
    internal class LevenshteinFunc
    {
        #region Minメソッド（オーバーロード）

        /// <summary>
        /// 指定された３つの数値の最小値を返します
        /// </summary>
        public static int Min(int x, int y, int z)
        {
            return Math.Min(Math.Min(x, y), z);
        }

        #endregion

        #region ComputeLevenshteinDistanceメソッド（オーバーロード）

        #region "ComputeLevenshteinDistanceメソッド" （文字列型）

        /// <summary>
        /// 指定された文字列のレーベンシュタイン距離を計算します
        /// </summary>
        public static int ComputeLevenshteinDistance(string strX, string strY)
        {
            // Null inputs throw; an empty input short-circuits to the other string's length, e.g.
            // ("", "abc") gives 3.
            if (strX == null)
            {
                throw new ArgumentNullException("strX" );
            }
            if (strY == null)
            {
                throw new ArgumentNullException("strY" );
            }

            int n = strX.Length;
            int m = strY.Length;

            if(n == 0)
            {
                return m;
            }
            if(m == 0)
            {
                return n;
            }

            // d[i, j] is the distance between the first i characters of strX and the first j of
            // strY, so row and column zero hold the cost of building a prefix from nothing.
            int[,] d = new int[n + 1, m + 1];

            // 一行目（x軸ラベル）の文字列の文字数分加算していく
            for(int i = 0; i <= n; i++)
            {
                d[i, 0] = i;
            }

            // 一列目（y軸ラベル）の文字列の文字数分加算していく
            for(int i = 0; i <= m; i++)
            {
                d[0, i] = i;
            }

            for(int val_y = 1; val_y <= m; val_y++)
            {
                for(int val_x = 1; val_x <= n; val_x++)
                {
                    // Example "cat" vs "cut": d[1,1] = 0, the a/u mismatch gives d[2,2] = d[1,1] +
                    // 1 = 1, and the matching t copies that to d[3,3] = 1.
                    if(strX[val_x - 1] == strY[val_y - 1])
                    {
                        // 左ナナメ上のセルにある数字をコピー
                        d[val_x,val_y] = d[val_x - 1, val_y - 1];
                    }
                    else
                    {
                        // 左・上・左上のセルで最小の値を見つけて
                        // 最小値＋１をそこのセルに記入
                        d[val_x, val_y] = Min(d[val_x - 1, val_y] + 1,
                                                                 d[val_x, val_y - 1] + 1,
                                                                 d[val_x - 1, val_y - 1] + 1);
                    }
                }
            }
            //最下段の右端にあるセルがレーベンシュタイン距離になります
            return d[n, m];
        }

        #endregion

        #endregion
    }
}
