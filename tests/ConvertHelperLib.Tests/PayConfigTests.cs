using System.Reflection;
using ConvertHelper.Lib;
using Xunit;

namespace ConvertHelperLib.Tests
{
    public class PayConfigTests
    {
        // The settings ship as placeholders only: a caller must put its own payment keys in.
        [Fact]
        public void PayConfig_ShipsPlaceholdersOnly_NoRealKeys()
        {
            var fields = typeof(PayConfig).GetFields(BindingFlags.Public | BindingFlags.Static);
            Assert.Equal(8, fields.Length);
            Assert.All(fields, f => Assert.StartsWith("YOUR_", (string)f.GetValue(null)));
        }
    }
}
