/*
 * A web header collection that builds one EncodingHolder around itself when constructed and
 * returns that same instance from GetHeaderState.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class HttpHeaders : System.Net.WebHeaderCollection
{
    private EncodingHolder headerState;

    public HttpHeaders()
    {
        headerState = new EncodingHolder(this);
    }

    public EncodingHolder GetHeaderState()
    {
        return headerState;
    }
}
