using System;
using Xunit;

namespace PDFConverter.Tests
{
    /// <summary>The usage-code rules of the trial (UseCodeManage).</summary>
    public class UseCodeTests
    {
        private static string TodaysCode()
        {
            DateTime now = DateTime.Now;
            int value = now.Month + now.Day;
            return (now.Month + value).ToString("000") + (now.Day + 2 * value).ToString("000");
        }

        [Fact]
        public void SixDigitCodes_AreValidOnTheirDayOnly()
        {
            DateTime now = DateTime.Now;
            int value = now.Month + now.Day;
            int days = 0;

            Assert.True(new UseCodeManage().CheckFreeActiveCodeWapper(TodaysCode(), ref days));
            Assert.Equal((now.Month + value + now.Day + 2 * value) % 20 + 1, days);
            string wrongDay = (now.Month + value).ToString("000") + ((now.Day + 1) % value + value).ToString("000");
            Assert.False(new UseCodeManage().CheckFreeActiveCodeWapper(wrongDay, ref days));
            Assert.False(new UseCodeManage().CheckFreeActiveCodeWapper("12345", ref days));
        }

        [Fact]
        public void EightDigitCodes_NeedTheirCheckDigit()
        {
            string years = "2" + TodaysCode();
            int sum = 0;
            foreach (char c in years)
                sum += c - '0';
            int days = 0;

            Assert.True(new UseCodeManage().CheckFreeActiveCodeWapper((sum % 10) + years, ref days));
            Assert.Equal(730, days);
            Assert.False(new UseCodeManage().CheckFreeActiveCodeWapper(((sum + 1) % 10) + years, ref days));
        }
    }
}
