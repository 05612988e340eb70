/*
 * Defines a fixed table of ErrorInfo4 values, each pairing a code and a description from
 * StringDecoder2 with an HTTP status. All are built by static field initializers the first time
 * the class is touched, so a failure in StringDecoder2.GetString there surfaces as a
 * TypeInitializationException on every later access. The fields are public and not readonly, and
 * each holds one shared instance, so reassigning a field or changing a property of its object
 * changes it for every caller.
 */
using System.Net;

internal static class ErrorDefinitions2
{
    /// <summary>
    /// Success entry; OkAlternate also uses status 200, so only Code tells the two apart.
    /// </summary>
    public static ErrorInfo4 Ok = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551600),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringDecoder2.GetString(1579551494)
    };

    /// <summary>
    /// Second success entry with the same status as Ok but its own code and description strings.
    /// </summary>
    public static ErrorInfo4 OkAlternate = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551530),
        HttpStatusCode = HttpStatusCode.OK,
        Description = StringDecoder2.GetString(1579551537)
    };

    //400 Kötü İstek
    public static ErrorInfo4 BadRequestFirst = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1580488331),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringDecoder2.GetString(1579551725)
    };

    /// <summary>
    /// BadRequestFirst through BadRequestFourth all map to 400; a caller that must know which case
    /// occurred has to compare Code, since HttpStatusCode is the same for all four.
    /// </summary>
    public static ErrorInfo4 BadRequestSecond = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551626),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringDecoder2.GetString(1579551635)
    };

    /// <summary>
    /// Third 400 entry, told apart from the others only by its decoded code and description.
    /// </summary>
    public static ErrorInfo4 BadRequestThird = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551326),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringDecoder2.GetString(1579551331)
    };

    /// <summary>
    /// Fourth 400 entry; like the rest, its strings are decoded once and then reused.
    /// </summary>
    public static ErrorInfo4 BadRequestFourth = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551277),
        HttpStatusCode = HttpStatusCode.BadRequest,
        Description = StringDecoder2.GetString(1579551294)
    };

    //403 Yasak
    public static ErrorInfo4 Forbidden = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551447),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringDecoder2.GetString(1579551481)
    };

    /// <summary>
    /// Forbidden, ForbiddenAlternate and ForbiddenSecond share status 403, so Code is again the
    /// distinguishing value.
    /// </summary>
    public static ErrorInfo4 ForbiddenAlternate = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579551423),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringDecoder2.GetString(1579554118)
    };

    /// <summary>
    /// Last of the three 403 entries, with its own decoded code and description.
    /// </summary>
    public static ErrorInfo4 ForbiddenSecond = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554053),
        HttpStatusCode = HttpStatusCode.Forbidden,
        Description = StringDecoder2.GetString(1579554066)
    };

    // 404 Bulunamadı
    public static ErrorInfo4 NotFound = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554245),
        HttpStatusCode = HttpStatusCode.NotFound,
        Description = StringDecoder2.GetString(1579554262)
    };

    // 405 İzin Verilmeyen Yöntem
    public static ErrorInfo4 MethodNotAllowed = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554190),
        HttpStatusCode = HttpStatusCode.MethodNotAllowed,
        Description = StringDecoder2.GetString(1579554201)
    };

    // 408 İstek Zaman Aşımı
    public static ErrorInfo4 RequestTimeout = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579553876),
        HttpStatusCode = HttpStatusCode.RequestTimeout,
        Description = StringDecoder2.GetString(1579553891)
    };

    // 409 Çakışma
    public static ErrorInfo4 Conflict = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579553818),
        HttpStatusCode = HttpStatusCode.Conflict,
        Description = StringDecoder2.GetString(1579553825)
    };

    // 416 İstenilen Aralık Karşılanamıyor
    public static ErrorInfo4 RangeNotSatisfiable = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554002),
        HttpStatusCode = HttpStatusCode.RequestedRangeNotSatisfiable,
        Description = StringDecoder2.GetString(1579554047)
    };

    // 500 İç Sunucu Hatası
    public static ErrorInfo4 InternalServerError = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579553982),
        HttpStatusCode = HttpStatusCode.InternalServerError,
        Description = StringDecoder2.GetString(1579554634)
    };

    // 501 Henüz Uygulanmadı
    public static ErrorInfo4 NotImplemented = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554658),
        HttpStatusCode = HttpStatusCode.NotImplemented,
        Description = StringDecoder2.GetString(1579554569)
    };

    // 503 Hizmet Kullanılamıyor
    public static ErrorInfo4 ServiceUnavailable = new ErrorInfo4
    {
        Code = StringDecoder2.GetString(1579554592),
        HttpStatusCode = HttpStatusCode.ServiceUnavailable,
        Description = StringDecoder2.GetString(1579554763)
    };
}
