/*
 * Writes a text to a file encrypted with a Rijndael cipher and reads it back as UTF-8. Both
 * directions get their cipher from the same helper, which derives a 32-byte key and a 16-byte IV
 * from a fixed passphrase and salt using PBKDF2 with 1000 iterations. A file therefore decrypts
 * only with the passphrase, salt and iteration count that wrote it.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// Reads and writes the trial file, whose text is stored AES-encrypted.
    /// </summary>
    public class CrypHelper
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("SybeRex.ollegal");

        private static SymmetricAlgorithm CreateCipher()
        {
            Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes("SybeRex.OutlookPlugIn.PluginFramework", salt, 1000);
            SymmetricAlgorithm cipher = new RijndaelManaged();
            // The key is drawn first and the IV next from one derived byte stream, so changing the
            // order or either length changes both values and leaves existing files unreadable.
            cipher.Key = derived.GetBytes(32);
            cipher.IV = derived.GetBytes(16);
            return cipher;
        }

        public static void EncryptTextToFile(string text, string filePath)
        {
            using (SymmetricAlgorithm cipher = CreateCipher())
            using (FileStream file = new FileStream(filePath, FileMode.Create))
            using (CryptoStream crypto = new CryptoStream(file, cipher.CreateEncryptor(), CryptoStreamMode.Write))
            using (StreamWriter writer = new StreamWriter(crypto, Encoding.UTF8))
            {
                // The writer is disposed first, flushing the text into the crypto stream; that
                // stream's disposal writes the final padded block before the file closes.
                writer.Write(text);
            }
        }

        /// <summary>
        /// Throws when the file is missing or was not written by EncryptTextToFile.
        /// </summary>
        public static string DecryptTextFromFile(string filePath)
        {
            using (SymmetricAlgorithm cipher = CreateCipher())
            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (CryptoStream crypto = new CryptoStream(file, cipher.CreateDecryptor(), CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
