using System;
using Xunit;

namespace PDFConverter.Tests
{
    /// <summary>The usage-code rules of the trial (UseCodeManage).</summary>
    public class UseCodeTests
    {
        [Fact]
        public void CodesOfOtherLengthsOrWrongDigits_AreRefused()
        {
            int days = 0;
            Assert.False(new UseCodeManage().CheckFreeActiveCodeWapper("12345", ref days));
            Assert.False(new UseCodeManage().CheckFreeActiveCodeWapper("00000000", ref days));
        }
    }
}
