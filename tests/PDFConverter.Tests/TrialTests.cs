using System;
using System.Globalization;
using Microsoft.Win32;
using Xunit;

namespace PDFConverter.Tests
{
    /// <summary>
    /// The trial as the converter window checks it at start (registry HKLM\SOFTWARE\EIOPDFQuavalior)
    /// and as the usage-code dialog refuses a wrong code.
    /// </summary>
    public class TrialTests : IDisposable
    {
        public TrialTests()
        {
            Registry.LocalMachine.DeleteSubKeyTree(PDFConverter.SOFTWARE_REGISTER_KEY, false);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(PDFConverter.SOFTWARE_REGISTER_KEY, false);
        }

        private static bool TimedOut()
        {
            using (var window = new PDFConverter())
                return window._is_use_code_timeout;
        }

        private static void SetStart(DateTime start, int days)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(PDFConverter.SOFTWARE_REGISTER_KEY))
            {
                key.SetValue("StartTime", start.ToString(CultureInfo.CurrentCulture));
                key.SetValue("Days", days.ToString());
            }
        }

        [Fact]
        public void FirstStartIsFree_LaterStartsNeedAUsageCode()
        {
            Assert.False(TimedOut());
            using (var key = Registry.LocalMachine.OpenSubKey(PDFConverter.SOFTWARE_REGISTER_KEY))
                Assert.Equal("", key.GetValue("StartTime"));

            Assert.True(TimedOut());
        }

        [Fact]
        public void UsageCodes_ExpireAfterTheirDays()
        {
            Assert.False(TimedOut());
            using (var dialog = new UseCodeWin { Code = "000000" })
                Assert.False(dialog.Apply());

            SetStart(DateTime.Now.AddDays(-30).AddHours(-1), 30);
            Assert.False(TimedOut());
            SetStart(DateTime.Now.AddDays(-31).AddHours(-1), 30);
            Assert.True(TimedOut());
        }
    }
}
