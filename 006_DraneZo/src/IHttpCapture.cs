/// <summary>
/// Writes a WebRequest or an HttpWebResponse into a Stream, and offers a string Escape method.
/// </summary>
internal interface IHttpCapture
{
    string Escape(string p0);
    void WriteRequest(System.Net.WebRequest p0, System.IO.Stream p1);
    void WriteResponse(System.Net.HttpWebResponse p0, System.IO.Stream p1);
}
