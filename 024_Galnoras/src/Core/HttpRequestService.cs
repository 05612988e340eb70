using System;
using System.Collections.Generic;

using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
	/// <summary>
	/// Service to read HTTP requests count
	/// </summary>
	public class HttpRequestService : ServiceBase<IHttpRequestRepository>, IHttpRequestService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HttpRequestService"/> class.
		/// </summary>
		/// <param name="repository">
		/// Reference to HTTP Requests repository.
		/// </param>
		public HttpRequestService(IHttpRequestRepository repository) : base(repository) { }

		/// <summary>
		/// Adds the HTTP request.
		/// </summary>
		/// <param name="item">Item to add</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool AddHttpRequest(HttpRequest item)
		{
			// Add, remove and update pass the item straight to the repository without a null
			// check.
			return _repository.Add(item);
		}

		/// <summary>
		/// Removes the HTTP request.
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool RemoveHttpRequest(HttpRequest item)
		{
			return _repository.Remove(item);
		}

		/// <summary>
		/// Updates the HTTP requests.
		/// </summary>
		/// <param name="item">Item to update</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool UpdateHttpRequest(HttpRequest item)
		{
			return _repository.Update(item);
		}

		/// <summary>
		/// Gets the HTTP request.
		/// </summary>
		/// <param name="id">
		/// The HTTP request identifier.
		/// </param>
		/// <returns>
		/// HTTP <see cref="HttpRequest"/> 
		/// </returns>
		public HttpRequest GetHttpRequest(decimal id)
		{
			return _repository.Get(id);
		}

		/// <summary>
		/// Returns number of requests by user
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
			// userId must be above zero and interval strictly positive. A zero interval is
			// rejected rather than yielding an empty count.
			Throw.IfNotGreater(userId, 0, Resources.Application_HttpRequestService_GetRequestCount_InvalidUserId);
			Throw.IfNotGreater(interval, TimeSpan.Zero, Resources.Application_HttpRequestService_GetRequestCount_InvalidInterval);
			// A data failure in the repository comes back as -1 and is passed through unchanged.
			return _repository.GetRequestCount(userId, interval);
		}

		/// <summary>
		/// Returns number of requests by user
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
			// Only null is rejected here. The guid's format is not checked.
			Throw.IfNull(userGuid, Resources.Application_HttpRequestService_GetRequestCount_InvalidUserGuid);
			Throw.IfNotGreater(interval, TimeSpan.Zero, Resources.Application_HttpRequestService_GetRequestCount_InvalidInterval);
			return _repository.GetRequestCount(userGuid, interval);
		}
	}
}
