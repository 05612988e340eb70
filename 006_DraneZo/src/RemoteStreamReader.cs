/*
 * Pairs a content stream with ServiceHost options, taken either from a caller's stream or fetched
 * from a URL. The URL constructor sends the request through a DocumentSession2 that lasts only for
 * the call. It raises an error through ThrowHelper when the response is unsuccessful and otherwise
 * keeps the response content stream. Dispose closes the stream only in the fetched case, leaving
 * caller-supplied streams open.
 */
using System;
using System.IO;

#pragma warning disable 1591

internal sealed class RemoteStreamReader : IDisposable
{
  private bool isRemote;
  private Stream contentStream;
  private ServiceHost options;

  public RemoteStreamReader(Stream content, ServiceHost options)
  {
    this.SetContentStream(content);
    this.SetOptions(options);
    this.SetIsRemote(false);
  }

  public RemoteStreamReader(Url source, ServiceHost options)
  {
    using (HttpRequestOptions request = RequestFactory2.Create(source))
    using (DocumentSession2 session = new DocumentSession2(options))
    using (new DisposableScope(session))
    using (ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(request))
    {
      // The error receives the request's Href as its argument.
      if (!response.IsSuccessStatusCode())
        ThrowHelper.ThrowError19(StringDecoder2.GetString(1580462355), new object[] { request.GetSettings().Href });
      this.SetContentStream(response.GetContent().bfbm());
    }
    this.SetOptions(options);
    this.SetIsRemote(true);
  }

  internal bool IsRemote() => this.isRemote;

  private void SetIsRemote(bool value) => this.isRemote = value;

  internal Stream ContentStream() => this.contentStream;

  private void SetContentStream(Stream value) => this.contentStream = value;

  internal ServiceHost Options() => this.options;

  private void SetOptions(ServiceHost value) => this.options = value;

  public void Dispose()
  {
    if (this.IsRemote() && this.ContentStream() != null)
      this.ContentStream().Dispose();
  }
}
