/*
 * Repository contract for HttpRequest that adds request counts over a TimeSpan, by long user id or
 * by user GUID; only the long overload carries GenerateKey.
 */
using Galnoras;

using System;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IHttpRequestRepository : IRepository<HttpRequest>
    {

        [GenerateKey("HttpRequests", "GetRequestCount_{0}_{1}")]
        int GetRequestCount(long userId, TimeSpan interval);
        int GetRequestCount(string userGuid, TimeSpan interval);

        
    }
}
