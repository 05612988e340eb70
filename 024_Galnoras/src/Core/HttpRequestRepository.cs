using System;
using System.Linq;
using System.Security.Cryptography;
using Galnoras.Core.Exceptions;
using Galnoras.Data;
using Galnoras.Utils.Extensions.String;

namespace Galnoras.Core
{
	/// <summary>
	/// HTTP Requests Repository
	/// </summary>
	public class HttpRequestRepository : EntitiesRepository<HttpRequest>, IHttpRequestRepository
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HttpRequestRepository"/> class.
		/// </summary>
		/// <param name="context">Reference to database</param>
		public HttpRequestRepository(ISazaldeTorb context) : base(context) { }

		/// <summary>
		/// Returns number of http requests during interval
		/// </summary>
		/// <param name="userId">
		/// Identifier of user.
		/// </param>
		/// <param name="interval">
		/// Interval to return requests for.
		/// </param>
		/// <returns>
		/// number of request.
		/// </returns>
		public int GetRequestCount(long userId, TimeSpan interval)
		{
			// On a DataException this returns -1 instead of throwing, so callers must read a
			// negative value as failure, not as zero requests.
			int result;
			try
			{
				// Requests received strictly after now minus interval are counted. With an
				// interval of one hour at 12:00 UTC, a request at 11:30 counts and one at exactly
				// 11:00 does not. ReceivedOn is compared as UTC.
				var timeMax = DateTime.Now.ToUniversalTime() - interval;
				result = _context.HttpRequests.Count(r => r.UserId == userId && r.ReceivedOn > timeMax);
			}
			catch (System.Data.DataException)
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Returns number of http requests during interval
		/// </summary>
		/// <param name="userGuid">
		/// Identifier of user.
		/// </param>
		/// <param name="interval">
		/// Interval to return requests for.
		/// </param>
		/// <returns>
		/// number of request.
		/// </returns>
		public int GetRequestCount(string userGuid, TimeSpan interval)
		{
			int result;
			try
			{
				var timeMax = DateTime.Now.ToUniversalTime() - interval;
				// The join to Users is needed to match by Guid. An unknown guid gives 0, not -1,
				// and requests whose UserId has no matching user are never counted.
				result = _context.HttpRequests
								 .Join(_context.Users, r => r.UserId, u => u.Id, (r, u) => new { r, u })
								 .Where(ru => ru.u.Guid == userGuid && ru.r.ReceivedOn > timeMax)
								 .Select(ru => ru.r).Count();
			}
			catch (System.Data.DataException)
			{
				result = -1;
			}
			return result;
		}
	}
}
