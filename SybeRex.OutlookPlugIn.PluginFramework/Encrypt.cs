/*
 * Turns an encoded string back into text by reading it as character pairs drawn from a
 * 36-character alphabet, each pair rebuilding one byte. Any exception, including a null
 * compareStr, returns an empty string.
 */
using System;
using System.Text;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class Encrypt
    {
        const string mstr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        public static string DeCode(string encodeStr, string compareStr)
        {
            if (string.IsNullOrEmpty(encodeStr))
            {
                return "";
            }
            try
            {
                // Drops leading characters so that, for a 32-character input, 2 ×
                // compareStr.Length characters remain, one pair per output byte.
                encodeStr = encodeStr.Substring(32 - compareStr.Length * 2);
                int i, j, k;
                int n = 0;
                int m =mstr.Length;
                Byte[] st = new Byte[encodeStr.Length / 2];
                for (int s = 0; s < encodeStr.Length; s = s + 2)
                {
                    j = mstr.IndexOf(encodeStr[s]);
                    k = mstr.IndexOf(encodeStr[s + 1]);
                    // The second character's index supplies both a multiple of 36 (k / 8) and an
                    // XOR mask (k % 8). For example, indexes 1 and 2 give 0 × 36 + 1 = 1, then 1
                    // XOR 2 = 3.
                    i = k / 8;
                    k = k - i * 8;
                    st[n] = (byte)(i * m + j);
                    st[n] = (byte)(st[n] ^ k);
                    n++;
                }
                return Encoding.Default.GetString(st);
            }
            catch
            {
                return "";
            }
        }
    }
}
