/*
 * Static catalogue of HttpResultInfo values, each pairing a code and a description read from
 * StringTable with a standard HttpStatusCode. The fields are initialized once, when the class is
 * first used, and every caller shares the same instances. Several entries carry the same status,
 * so code that must tell them apart has to compare the instance or its Code, not HttpStatusCode.
 */
using System.Net;

internal static class HttpResults
{
	/// <summary>
	/// Success and Completed both report 200 OK and differ only in their strings.
	/// </summary>
	public static HttpResultInfo Success = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935885),
		HttpStatusCode = HttpStatusCode.OK,
		Description = StringTable.GetString(-301935891)
	};

	public static HttpResultInfo Completed = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935927),
		HttpStatusCode = HttpStatusCode.OK,
		Description = StringTable.GetString(-301936068)
	};

	/// <summary>
	/// InvalidRequest, InvalidArgument, MissingParameter and InvalidFormat all map to 400 Bad
	/// Request.
	/// </summary>
	public static HttpResultInfo InvalidRequest = new HttpResultInfo
	{
		Code = StringTable.GetString(-301353674),
		HttpStatusCode = HttpStatusCode.BadRequest,
		Description = StringTable.GetString(-301936112)
	};

	public static HttpResultInfo InvalidArgument = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936023),
		HttpStatusCode = HttpStatusCode.BadRequest,
		Description = StringTable.GetString(-301936046)
	};

	public static HttpResultInfo MissingParameter = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935707),
		HttpStatusCode = HttpStatusCode.BadRequest,
		Description = StringTable.GetString(-301935742)
	};

	public static HttpResultInfo InvalidFormat = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935664),
		HttpStatusCode = HttpStatusCode.BadRequest,
		Description = StringTable.GetString(-301935675)
	};

	/// <summary>
	/// AccessDenied, OperationForbidden and ResourceForbidden all map to 403 Forbidden.
	/// </summary>
	public static HttpResultInfo AccessDenied = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935842),
		HttpStatusCode = HttpStatusCode.Forbidden,
		Description = StringTable.GetString(-301935868)
	};

	public static HttpResultInfo OperationForbidden = new HttpResultInfo
	{
		Code = StringTable.GetString(-301935802),
		HttpStatusCode = HttpStatusCode.Forbidden,
		Description = StringTable.GetString(-301936467)
	};

	public static HttpResultInfo ResourceForbidden = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936408),
		HttpStatusCode = HttpStatusCode.Forbidden,
		Description = StringTable.GetString(-301936431)
	};

	/// <summary>
	/// NotFound, MethodNotAllowed and Conflict are each the only entry with their status: 404, 405
	/// and 409.
	/// </summary>
	public static HttpResultInfo NotFound = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936600),
		HttpStatusCode = HttpStatusCode.NotFound,
		Description = StringTable.GetString(-301936611)
	};

	public static HttpResultInfo MethodNotAllowed = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936523),
		HttpStatusCode = HttpStatusCode.MethodNotAllowed,
		Description = StringTable.GetString(-301936540)
	};

	/// <summary>
	/// An expired request is reported as 408 Request Timeout.
	/// </summary>
	public static HttpResultInfo RequestExpired = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936225),
		HttpStatusCode = HttpStatusCode.RequestTimeout,
		Description = StringTable.GetString(-301936254)
	};

	public static HttpResultInfo Conflict = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936167),
		HttpStatusCode = HttpStatusCode.Conflict,
		Description = StringTable.GetString(-301936180)
	};

	/// <summary>
	/// RequestedRangeNotSatisfiable is status 416.
	/// </summary>
	public static HttpResultInfo RangeNotSatisfiable = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936367),
		HttpStatusCode = HttpStatusCode.RequestedRangeNotSatisfiable,
		Description = StringTable.GetString(-301936378)
	};

	/// <summary>
	/// InternalError, NotImplemented and ServiceUnavailable map to 500, 501 and 503 respectively.
	/// </summary>
	public static HttpResultInfo InternalError = new HttpResultInfo
	{
		Code = StringTable.GetString(-301936315),
		HttpStatusCode = HttpStatusCode.InternalServerError,
		Description = StringTable.GetString(-301934935)
	};

	public static HttpResultInfo NotImplemented = new HttpResultInfo
	{
		Code = StringTable.GetString(-301934975),
		HttpStatusCode = HttpStatusCode.NotImplemented,
		Description = StringTable.GetString(-301934860)
	};

	public static HttpResultInfo ServiceUnavailable = new HttpResultInfo
	{
		Code = StringTable.GetString(-301934909),
		HttpStatusCode = HttpStatusCode.ServiceUnavailable,
		Description = StringTable.GetString(-301935062)
	};
}
