using System.Security.Cryptography;
using System.Text;

namespace PdfConverter
{
    /// <summary>
    /// MD5 of a text in hex, used to check that a request file was not changed.
    /// </summary>
    public static class CSharpEncrypt
    {
        public static string Md5Data(string data, bool upperCase)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(data ?? "")))
                    sb.Append(b.ToString(upperCase ? "X2" : "x2"));
                return sb.ToString();
            }
        }
    }
}
