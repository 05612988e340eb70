/*
 * Holds a fixed catalog of StatusEntry values, each pairing a Code and a Description fetched from
 * StringTable5.Lookup with a System.Net HttpStatusCode. All seventeen entries are built by static
 * field initializers, which run in textual order the first time the class is touched, so that
 * first access performs 34 lookups. Several entries share one HttpStatusCode and differ only in
 * their looked-up Code and Description, so callers must pick an entry by field rather than by
 * status. If any lookup throws, the type initializer fails and every later access to the class
 * raises TypeInitializationException.
 */
using System.Net;

internal static class HttpErrorCatalog
{
    /// <summary>
    /// The fields are public static and not readonly, so assigning one replaces that entry for
    /// every later reader in the process.
    /// </summary>
    public static StatusEntry Ok = new StatusEntry
    {
        Code = StringTable5.Lookup(-843610243),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringTable5.Lookup(-843610353)
    };

    /// <summary>
    /// This is the second entry mapped to HttpStatusCode.OK, so a status code cannot be mapped back
    /// to a single entry.
    /// </summary>
    public static StatusEntry OkAlternate = new StatusEntry
    {
        Code = StringTable5.Lookup(-843610333),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringTable5.Lookup(-843610306)
    };

    /// <summary>
    /// First of four entries that all carry HttpStatusCode.BadRequest (400); only their Code and
    /// Description keys tell them apart.
    /// </summary>
    public static StatusEntry BadRequestInvalidInput = new StatusEntry
    {
        Code = StringTable5.Lookup(-844764758),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable5.Lookup(-843610150)
    };

    public static StatusEntry BadRequestMissingField = new StatusEntry
    {
        Code = StringTable5.Lookup(-843610237),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable5.Lookup(-843610212)
    };

    public static StatusEntry BadRequestMalformed = new StatusEntry
    {
        Code = StringTable5.Lookup(-843612073),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable5.Lookup(-843612052)
    };

    public static StatusEntry BadRequestOther = new StatusEntry
    {
        Code = StringTable5.Lookup(-843612134),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringTable5.Lookup(-843612105)
    };

    /// <summary>
    /// Three entries in a row share HttpStatusCode.Forbidden (403).
    /// </summary>
    public static StatusEntry ForbiddenAccess = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611952),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable5.Lookup(-843611914)
    };

    public static StatusEntry ForbiddenQuota = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611992),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable5.Lookup(-843611825)
    };

    public static StatusEntry ForbiddenLocked = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611902),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringTable5.Lookup(-843611877)
    };

    public static StatusEntry NotFoundResource = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611710),
        HttpStatusCode = HttpStatusCode.NotFound,
        Description = StringTable5.Lookup(-843611681)
    };

    public static StatusEntry MethodNotAllowedRoute = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611769),
        HttpStatusCode = HttpStatusCode.MethodNotAllowed,
        Description = StringTable5.Lookup(-843611754)
    };

    public static StatusEntry RequestTimeoutIdle = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611567),
        HttpStatusCode = HttpStatusCode.RequestTimeout,
        Description = StringTable5.Lookup(-843611540)
    };

    public static StatusEntry ConflictVersion = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611629),
        HttpStatusCode = HttpStatusCode.Conflict,
        Description = StringTable5.Lookup(-843611602)
    };

    /// <summary>
    /// HttpStatusCode.RequestedRangeNotSatisfiable is the enum name for status 416.
    /// </summary>
    public static StatusEntry RangeNotSatisfiable = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611429),
        HttpStatusCode = HttpStatusCode.RequestedRangeNotSatisfiable,
        Description = StringTable5.Lookup(-843611416)
    };

    /// <summary>
    /// The entries from here on carry 5xx statuses: 500, 501 and 503, in that order.
    /// </summary>
    public static StatusEntry InternalServerFailure = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611465),
        HttpStatusCode = HttpStatusCode.InternalServerError,
        Description = StringTable5.Lookup(-843611325)
    };

    public static StatusEntry NotImplementedFeature = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611285),
        HttpStatusCode = HttpStatusCode.NotImplemented,
        Description = StringTable5.Lookup(-843611386)
    };

    public static StatusEntry ServiceUnavailableMaintenance = new StatusEntry
    {
        Code = StringTable5.Lookup(-843611347),
        HttpStatusCode = HttpStatusCode.ServiceUnavailable,
        Description = StringTable5.Lookup(-843611196)
    };
}
