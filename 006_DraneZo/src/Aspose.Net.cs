/// <summary>
/// Closes the generic request header copier over HttpWebRequest and adds no members of its own.
/// </summary>
internal sealed class RequestHeaderCopier2 : RequestHeaderCopier<System.Net.HttpWebRequest> {
}
