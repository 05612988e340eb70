using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security;
using System.Text;
using Fax.WebApi;
using RightFaxDotNet;
using RightFaxServer;
using Xunit;

namespace RightFaxDotNet.Tests
{
    public class HttpClientHelperTests : IDisposable
    {
        private readonly FaxServer _server;

        public HttpClientHelperTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new FaxServer(port, "faxuser", "secret");
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private static SecureString Secure(string text)
        {
            SecureString s = new SecureString();
            foreach (char c in text) s.AppendChar(c);
            return s;
        }

        private HttpClient Client(string password)
        {
            return HttpClientHelper.CreateClient("faxuser", Secure(password), null, false, false, 0, new ErrorResponse(), false);
        }

        [Fact]
        public void PutThenGetReadsTheFaxBackWithItsTags()
        {
            HttpClient client = Client("secret");
            Fax fax = new Fax();
            fax.Comments = "c";
            fax.PageCount = 3;
            fax.DidDnis = "555";
            fax.Tags = new List<Tag> { new Tag { Name = "FromFaxNumber", Value = "+49 123" } };
            ErrorResponse error = new ErrorResponse();

            Assert.True(client.Put(_server.Prefix + "documents/7", fax, error, true).Result);
            Fax read = client.Get<Fax>(_server.Prefix + "documents/7", error, true).Result;

            Assert.Equal(200, error.StatusCode);
            Assert.Equal("+49 123", read.MyFromFaxNumber);
            Assert.Equal("555", read.MyToFaxNumber);
            Assert.Equal(3, read.MyPageCount);
        }

        [Fact]
        public void PostGetBinaryAndDeleteWorkOnTheServer()
        {
            HttpClient client = Client("secret");
            ErrorResponse error = new ErrorResponse();
            byte[] image = Encoding.ASCII.GetBytes("TIFFDATA");

            Assert.True(client.PostX(_server.Prefix + "images/1", new ByteArrayContent(image), error).Result);
            Assert.Equal(image, client.GetBinary(_server.Prefix + "images/1", error, true).Result);
            Assert.True(client.Delete(_server.Prefix + "images/1", error, true).Result);
            Assert.Null(_server.Get("images/1"));
        }

        [Fact]
        public void MissingResourceGivesStatusAndServerMessage()
        {
            HttpClient client = Client("secret");
            ErrorResponse error = new ErrorResponse();

            Fax read = client.Get<Fax>(_server.Prefix + "documents/none", error, false).Result;
            Assert.Null(read);
            Assert.Equal(404, error.StatusCode);
            Assert.Equal("Not found: /documents/none", error.Message);

            ErrorResponse deleteError = new ErrorResponse();
            Assert.False(client.Delete(_server.Prefix + "documents/none", deleteError, false).Result);
            Assert.Equal(404, deleteError.StatusCode);

            ErrorResponse binError = new ErrorResponse();
            Assert.Null(client.GetBinary(_server.Prefix + "documents/none", binError, false).Result);
            Assert.Equal(404, binError.StatusCode);
        }

        [Fact]
        public void WrongPasswordIsRefusedWith401()
        {
            HttpClient client = Client("wrong");
            ErrorResponse error = new ErrorResponse();
            Assert.False(client.PostX(_server.Prefix + "documents/1", new Fax(), error, false).Result);
            Assert.Equal(401, error.StatusCode);
            Assert.Equal("Unauthorized", error.Message);
        }

        [Fact]
        public void UnreachableServerGivesStatusZeroAndTheExceptionMessage()
        {
            HttpClient client = Client("secret");
            _server.Dispose();
            ErrorResponse error = new ErrorResponse();
            Assert.Null(client.Get<Fax>(_server.Prefix + "documents/1", error, false).Result);
            Assert.Equal(0, error.StatusCode);
            Assert.False(string.IsNullOrEmpty(error.Message));
        }

        [Fact]
        public void GetOfABodyThatIsNotJsonGivesStatusZeroNotSuccess()
        {
            HttpClient client = Client("secret");
            ErrorResponse error = new ErrorResponse();
            Assert.True(client.PostX(_server.Prefix + "images/2", new ByteArrayContent(Encoding.ASCII.GetBytes("TIFFDATA")), error).Result);

            Assert.Null(client.Get<Fax>(_server.Prefix + "images/2", error, false).Result);
            Assert.Equal(0, error.StatusCode);
            Assert.NotEqual("OK", error.Message);
        }

        [Fact]
        public void AClientThatIgnoresCertificateErrorsLeavesTheProcessWideCheckAlone()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
            HttpClient client = HttpClientHelper.CreateClient("faxuser", Secure("secret"), null, false, true, 0, new ErrorResponse(), false);
            Assert.Null(ServicePointManager.ServerCertificateValidationCallback);

            ErrorResponse error = new ErrorResponse();
            Assert.True(client.PostX(_server.Prefix + "images/3", new ByteArrayContent(Encoding.ASCII.GetBytes("TIFFDATA")), error).Result);
        }

        [Fact]
        public void GetAllErrorMessagesJoinsInnerExceptions()
        {
            Exception ex = new Exception("outer", new Exception("inner"));
            Assert.Equal("outer" + Environment.NewLine + "inner", HttpClientHelper.GetAllErrorMessages(ex));
        }

        [Fact]
        public void FletcherChecksum16OfAbcde()
        {
            Assert.Equal("0000C8F0", FletcherChecksum.GetChecksum("abcde", 16));
        }
    }
}
