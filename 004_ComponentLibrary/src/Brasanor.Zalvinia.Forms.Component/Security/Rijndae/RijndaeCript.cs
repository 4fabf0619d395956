/*
 * Encrypts and decrypts strings with a key and IV that are both derived from a password, so the
 * same password is all that is needed to reverse Encryption with Decyption. Each public method
 * builds a fresh RijndaelManaged and fills its Key and IV through GenerateKeyFromPassword, sized
 * to that instance's KeySize and BlockSize. It then runs one TransformFinalBlock over the whole
 * buffer. Text becomes UTF-8 bytes and then Base64, and Decyption undoes these steps in reverse.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Brasanor.Zalvinia.Forms.Component.Security.Rijndae
{
    /// <summary>
    /// 文字列を暗号化・復号化クラスを提供するクラス（Rijndaelマネージドの実装クラス）
    /// </summary>
    public static class RijndaeCript
    {
        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        /// <param name="sData">暗号化する文字列</param>
        /// <param name="sPassword">暗号化アルゴリズムに必要となるパスワード</param>
        /// <returns>暗号化された文字列</returns>
        public static string Encryption(string sData, string sPassword)
        {
            using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
            {
                byte[] bKey, bIv;

                // 暗号化（復号化）操作で使用する Key、IV オブジェクトを生成
                GenerateKeyFromPassword(sPassword, rijndaelManaged.KeySize, out bKey, rijndaelManaged.BlockSize, out bIv);
                // Key and IV must be assigned before CreateEncryptor, because the transform is
                // built from the values set at that moment.
                rijndaelManaged.Key = bKey;
                rijndaelManaged.IV = bIv;

                // 暗号化
                byte[] bPlainTextBuff = System.Text.Encoding.UTF8.GetBytes(sData);
                using (var transform = rijndaelManaged.CreateEncryptor())
                {
                    // Padding rounds the output up to whole 16-byte blocks, so a 5-byte input
                    // gives 16 bytes, or 24 Base64 characters.
                    byte[] bEnctyptBuff = transform.TransformFinalBlock(bPlainTextBuff, 0, bPlainTextBuff.Length);
                    // Base64形式で出力する
                    return Convert.ToBase64String(bEnctyptBuff);
                }
            }
        }

        /// <summary>
        /// 文字列を復号化する
        /// </summary>
        /// <param name="sData">復号化する文字列</param>
        /// <param name="sPassword">暗号化アルゴリズムに必要となるパスワード</param>
        public static string Decyption(string sData, string sPassword)
        {
            using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
            {
                byte[] bKey, bIv;

                // 暗号化（復号化）操作で使用する Key、IV オブジェクトを生成
                GenerateKeyFromPassword(sPassword, rijndaelManaged.KeySize, out bKey, rijndaelManaged.BlockSize, out bIv);
                rijndaelManaged.Key = bKey;
                rijndaelManaged.IV = bIv;

                // 複合化
                byte[] bEncryptedBuff = Convert.FromBase64String(sData);
                // Input that is not valid Base64 throws FormatException in the line above.
                using (var transform = rijndaelManaged.CreateDecryptor())
                {
                    // A different password yields a different key, so the padding check may throw
                    // CryptographicException.
                    byte[] bDecryptBuff = transform.TransformFinalBlock(bEncryptedBuff, 0, bEncryptedBuff.Length);
                    return Encoding.UTF8.GetString(bDecryptBuff);
                }
            }
        }

        /// <summary>
        /// 暗号化（復号化）操作で使用する Key、IV オブジェクトを生成
        /// </summary>
        /// <param name="sPassword">キーの生成に使用するパスフレーズまたはパスワード</param>
        /// <param name="iKeySize">キーのサイズ</param>
        /// <param name="bKey">キーを提供するバイト配列を生成</param>
        /// <param name="iBlockSize">ブロックサイズ</param>
        /// <param name="bIv">初期化ベクトルバイト配列を生成</param>
        private static void GenerateKeyFromPassword(string sPassword, int iKeySize, out byte[] bKey, int iBlockSize, out byte[] bIv)
        {
            // The salt is fixed, so a given password always derives the same key and IV, which
            // lets Decyption rebuild what Encryption used.
            byte[] saltValueBytes = System.Text.Encoding.UTF8.GetBytes("Brasanor");

            var derivedPassword = new Rfc2898DeriveBytes(sPassword, saltValueBytes);
            derivedPassword.IterationCount = 1000;
            // With the default 256-bit key and 128-bit block, this takes 32 bytes for the key and
            // then the next 16 for the IV, so the order of these two calls must not change.
            bKey = derivedPassword.GetBytes(iKeySize / 8);
            bIv = derivedPassword.GetBytes(iBlockSize / 8);
        }
    }
}
