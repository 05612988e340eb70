using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using obdera;
using Xunit;

namespace obdera.Tests
{
    public class ModuleLoadExceptionTests
    {
        [Fact]
        public void HandlerExceptionKeepsPrimaryAndNestedFailureAcrossSerialization()
        {
            ModuleLoadExceptionHandlerException original = new ModuleLoadExceptionHandlerException(
                "load failed", new InvalidOperationException("primary"), new IOException("nested"));

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, original);
            stream.Position = 0;
            ModuleLoadExceptionHandlerException copy = (ModuleLoadExceptionHandlerException)formatter.Deserialize(stream);

            Assert.Equal("nested", copy.NestedException.Message);
            string text = copy.ToString();
            Assert.Contains("obdera.ModuleLoadExceptionHandlerException: load failed", text);
            Assert.Contains("--- Start of primary exception ---\nSystem.InvalidOperationException: primary\n--- End of primary exception ---", text);
            Assert.Contains("--- Start of nested exception ---\nSystem.IO.IOException: nested\n--- End of nested exception ---", text);
        }
    }
}
