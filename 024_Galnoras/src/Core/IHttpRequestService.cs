/*
 * Service contract for HttpRequest: add, remove and update returning bool, a lookup by decimal id,
 * and the repository's two request-count overloads. Every member carries Log.
 */
using Galnoras;

using System;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IHttpRequestService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddHttpRequest(Galnoras.Data.HttpRequest item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveHttpRequest(Galnoras.Data.HttpRequest item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateHttpRequest(Galnoras.Data.HttpRequest item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.HttpRequest GetHttpRequest(decimal id);

        /// <summary>
        /// interval is a System.TimeSpan, so its unit is carried by the value itself rather than by
        /// a separate number.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        int GetRequestCount(long userId, TimeSpan interval);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        int GetRequestCount(string userGuid, TimeSpan interval);
    }
}
