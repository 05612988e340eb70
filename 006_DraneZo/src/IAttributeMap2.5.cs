/// <summary>
/// Extends the node interfaces with string getters for page and client details. It also provides
/// cookies as a two-level string-keyed map and lookup of a single cookie by name.
/// </summary>
internal interface IAttributeMap2 : INodeContainer, INode
{
    hyf GetHistory();
    string GetTitle();
    string GetUrl();
    ljm<string, ljm<string, PdfObject>> GetCookies();
    string GetReferrer();
    string GetUserAgent();
    string GetLanguage();
    string GetHostName();
    string GetPlatform();
    string GetVersion();
    string GetEncoding();
    string GetMimeType();
    ljm<string, PdfObject> GetCookie(string name);
}
