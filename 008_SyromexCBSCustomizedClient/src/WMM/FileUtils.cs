using System.Diagnostics;

namespace WMM.Common
{
    /// <summary>
    /// File and link helpers of the vendor's common library that the client calls.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Opens the link in Internet Explorer; bVisible false starts it with a hidden window.
        /// Throws when the browser cannot be started (callers catch it).
        /// </summary>
        public static void OpenUrlWithIE(string url, bool bVisible)
        {
            var info = new ProcessStartInfo("iexplore.exe", url)
            {
                UseShellExecute = false,
                WindowStyle = bVisible ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden
            };
            Process.Start(info);
        }
    }
}
