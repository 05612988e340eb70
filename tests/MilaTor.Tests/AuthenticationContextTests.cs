using System;
using System.Net;
using MilaTor;
using Newtonsoft.Json;
using Xunit;

namespace MilaTor.Tests
{
    public class AuthenticationContextTests
    {
        [Fact]
        public void NewContext_HasItsOwnSessionId_StartsOk_AndKeepsItsValuesThroughJson()
        {
            var first = new AuthenticationContext { AccessToken = "a", RefreshToken = "r", ExpiresOn = 1700000000, ExpiresIn = 3600 };
            var second = new AuthenticationContext();

            Assert.NotEqual(first.uniqueId, second.uniqueId);
            Guid.Parse(first.uniqueId);
            Assert.Equal((long)HttpStatusCode.OK, first.statusCode);
            Assert.Equal("", first.statusMessage);

            var copy = JsonConvert.DeserializeObject<AuthenticationContext>(JsonConvert.SerializeObject(first));
            Assert.Equal(first.uniqueId, copy.uniqueId);
            Assert.Equal("a", copy.AccessToken);
            Assert.Equal("r", copy.RefreshToken);
            Assert.Equal(1700000000, copy.ExpiresOn);
            Assert.Equal(3600, copy.ExpiresIn);
        }
    }
}
