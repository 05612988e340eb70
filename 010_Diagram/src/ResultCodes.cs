/*
 * Set of shared ApiError values, each pairing a string-table code and description with an HTTP
 * status. Several share a status, so callers must tell them apart by Code. These fields are not
 * readonly, so reassigning one changes what every later reader sees.
 */
using System.Net;

internal static class ResultCodes {
    /// <summary>
    /// Ok and Done both map to 200 OK and differ only in their code and description text.
    /// </summary>
    public static ApiError Ok = new ApiError {
        Code = StringTable.GetString2(-231296664),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringTable.GetString2(-231296642)
    };

    public static ApiError Done = new ApiError {
        Code = StringTable.GetString2(-231296702),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringTable.GetString2(-231296721)
    };

    /// <summary>
    /// InvalidInput, InvalidArgument, MissingParameter and InvalidFormat all share 400 Bad Request.
    /// </summary>
    public static ApiError InvalidInput = new ApiError {
        Code = StringTable.GetString2(-231406011),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable.GetString2(-231296757)
    };

    public static ApiError InvalidArgument = new ApiError {
        Code = StringTable.GetString2(-231296542),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable.GetString2(-231296567)
    };

    public static ApiError MissingParameter = new ApiError {
        Code = StringTable.GetString2(-231296586),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable.GetString2(-231296615)
    };

    public static ApiError InvalidFormat = new ApiError {
        Code = StringTable.GetString2(-231296949),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable.GetString2(-231296938)
    };

    /// <summary>
    /// AccessDenied, NotAllowed and ForbiddenAction all share 403 Forbidden.
    /// </summary>
    public static ApiError AccessDenied = new ApiError {
        Code = StringTable.GetString2(-231297011),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable.GetString2(-231297001)
    };

    public static ApiError NotAllowed = new ApiError {
        Code = StringTable.GetString2(-231296811),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable.GetString2(-231296834)
    };

    public static ApiError ForbiddenAction = new ApiError {
        Code = StringTable.GetString2(-231297181),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable.GetString2(-231297206)
    };

    /// <summary>
    /// From here on, each value has its own status: 404, 405, 408, 409, 416, 500, 501 and 503, in
    /// that order.
    /// </summary>
    public static ApiError ResourceNotFound = new ApiError {
        Code = StringTable.GetString2(-231297245),
        HttpStatusCode = HttpStatusCode.NotFound,
        Description = StringTable.GetString2(-231297266)
    };

    public static ApiError MethodUnsupported = new ApiError {
        Code = StringTable.GetString2(-231297050),
        HttpStatusCode = HttpStatusCode.MethodNotAllowed,
        Description = StringTable.GetString2(-231297033)
    };

    public static ApiError RequestExpired = new ApiError {
        Code = StringTable.GetString2(-231297140),
        HttpStatusCode = HttpStatusCode.RequestTimeout,
        Description = StringTable.GetString2(-231297127)
    };

    public static ApiError ConflictDetected = new ApiError {
        Code = StringTable.GetString2(-231297422),
        HttpStatusCode = HttpStatusCode.Conflict,
        Description = StringTable.GetString2(-231297441)
    };

    public static ApiError InvalidRange = new ApiError {
        Code = StringTable.GetString2(-231297526),
        HttpStatusCode = HttpStatusCode.RequestedRangeNotSatisfiable,
        Description = StringTable.GetString2(-231297515)
    };

    public static ApiError InternalFailure = new ApiError {
        Code = StringTable.GetString2(-231297322),
        HttpStatusCode = HttpStatusCode.InternalServerError,
        Description = StringTable.GetString2(-231297374)
    };

    public static ApiError NotSupported = new ApiError {
        Code = StringTable.GetString2(-231297382),
        HttpStatusCode = HttpStatusCode.NotImplemented,
        Description = StringTable.GetString2(-231297689)
    };

    public static ApiError ServiceDown = new ApiError {
        Code = StringTable.GetString2(-231297704),
        HttpStatusCode = HttpStatusCode.ServiceUnavailable,
        Description = StringTable.GetString2(-231297759)
    };
}
