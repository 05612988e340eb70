using System.Net;

internal sealed class ContentLocatedRequest : HttpRequestOptions
{
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ContentLocatedRequest"/> class.</summary>
    /// <param name="stream">An input stream.</param>
    /// <param name="tempFileName">The temp file name.</param>
    public ContentLocatedRequest(System.IO.Stream stream, string tempFileName)
    : base(StringDecoder2.GetString(1580273101))
    {
        // The stream is wrapped for reading; the header records the temp file name as the content
        // location so the response can be tied to a location even without a real URL.
        this.SetHttpClient(new StreamBufferReader(stream));
        this.GetHttpClient().GetHeaders()[System.Net.HttpRequestHeader.ContentLocation] = tempFileName;
    }
    
    /// <summary>Initializes a new instance of the <see cref="ContentLocatedRequest"/> class.</summary>
    /// <param name="path">The file path.</param>
    /// <param name="tempFileName">The temp file name.</param>
    public ContentLocatedRequest(string path, string tempFileName)
    : base(StringDecoder2.GetString(1580366214))
    {
        this.SetHttpClient(new TextEncodingHelper(path));
        this.GetHttpClient().GetHeaders()[System.Net.HttpRequestHeader.ContentLocation] = tempFileName;
    }

    /// <summary>
    /// Only the file-backed reader is disposed here; a caller-supplied stream stays open and
    /// remains the caller's to close.
    /// </summary>
    protected override void Dispose6(bool disposing)
    {
        if(disposing && this.GetHttpClient() is TextEncodingHelper)
        {
            this.GetHttpClient().Dispose();
        }
    }
}
