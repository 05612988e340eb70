using System.Runtime.InteropServices;
using System.Text;

namespace Galtarix.Security
{
    /// <summary>
    /// Native string encryption of the communication server's client library (Tclib32.dll).
    /// </summary>
    internal static class Tclib32
    {
        [DllImport("Tclib32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetEncryptionBufSizeW(string decrypted, int flags);

        [DllImport("Tclib32.dll", CharSet = CharSet.Unicode)]
        public static extern int EncryptStringExW(string key, string decrypted, StringBuilder buffer, uint bufferSize, uint[] cauth, int cauthSize, int flags, int reserved);

        [DllImport("Tclib32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetDecryptionBufSizeW(string encrypted, int flags);

        [DllImport("Tclib32.dll", CharSet = CharSet.Unicode)]
        public static extern int DecryptStringExW(string key, string encrypted, [Out] char[] buffer, uint bufferSize, uint[] cauth, int cauthSize, int flags);

        [DllImport("Tclib32.dll")]
        public static extern int tcLibHelper1(int function, uint[] buffer, int size);
    }
}
