using System.Net;
using System.Security;

namespace RightFaxDotNet
{
    public static class Utils
    {
        public static string SecureStringToString(SecureString value)
        {
            return value == null ? string.Empty : new NetworkCredential(string.Empty, value).Password;
        }
    }
}
