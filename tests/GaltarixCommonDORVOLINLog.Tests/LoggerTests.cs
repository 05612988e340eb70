using System;
using System.IO;
using Galtarix.Common.DORVOLINLog;
using Xunit;

namespace GaltarixCommonDORVOLINLog.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void GetLoggerInstance_ReturnsOneSharedLogger()
        {
            var a = Logger.GetLoggerInstance(typeof(LoggerTests));
            var b = Logger.GetLoggerInstance(typeof(string));
            Assert.Same(a, b);
        }
    }
}
