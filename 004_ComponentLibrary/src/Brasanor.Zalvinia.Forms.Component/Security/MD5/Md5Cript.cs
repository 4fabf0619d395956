/*
 * Returns the MD5 digest of a string's UTF-8 bytes as 32 lowercase hex characters. Each of the 16
 * digest bytes becomes two digits through the "x2" format; for example, 0x0a gives "0a".
 */
namespace Brasanor.Zalvinia.Forms.Component.Security.MD5
{
    using System.Security.Cryptography;
    using System.Text;

    public static class Md5Cript
    {
        #region Metods
        public static string MD5Hash(string sData)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                byte[] bSrcData = Encoding.UTF8.GetBytes(sData);

                byte[] bDestData = md5.ComputeHash(bSrcData);

                // byte配列を16進数にして結合する
                var sb = new StringBuilder();
                foreach (byte b in bDestData)
                {
                    sb.Append(b.ToString("x2"));
                }

                md5.Clear();

                return sb.ToString();
            }
        }
        #endregion // Metods
    }
}
