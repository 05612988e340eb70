/// <summary>
/// Multipart content that makes sure each added part carries a disposition header before it is
/// passed to the base AddPart. AddPart sets a plain disposition when the header is missing.
/// SetCookie and SetCookieWithValue check their arguments and go through AddWithDisposition, which
/// also puts the file name and the optional name into the disposition, each wrapped in a quote
/// string. A header already present on the content is never replaced.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal sealed class CookieSetter : MimeMultipartContent
{
    public override void AddPart(HttpContent2 content)
    {
        if (content == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580272690));
        }

        // The header is looked up under a key from StringDecoder2, and an existing value is kept
        // as it is.
        if (content.GetHeaders()[StringDecoder2.GetString(1580272839)] == null)
        {
            ((System.Collections.Specialized.NameValueCollection)content.GetHeaders())[StringDecoder2.GetString(1580272839)] = new ContentDispositionHeader(StringDecoder2.GetString(1580272674)).ToString();
        }

        base.AddPart(content);
    }

    public void SetCookie(HttpContent2 content, string fileName)
    {
        if (content == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580272873));
        }

        // An empty fileName throws here, so in AddWithDisposition the emptiness checks matter only
        // for name.
        if (string.IsNullOrEmpty(fileName))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580272866));
        }

        AddWithDisposition(content, fileName, null);
    }

    public void SetCookieWithValue(HttpContent2 content, string fileName, string name)
    {
        if (content == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580272769));
        }

        if (string.IsNullOrEmpty(fileName))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580272794));
        }

        if (string.IsNullOrEmpty(name))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580272806));
        }

        AddWithDisposition(content, fileName, name);
    }

    private void AddWithDisposition(HttpContent2 content, string fileName, string name)
    {
        if (content.GetHeaders()[StringDecoder2.GetString(1580272839)] == null)
        {
            ContentDispositionHeader disposition = new ContentDispositionHeader(StringDecoder2.GetString(1580272674));
            // For a file name a.txt the stored value is quote + a.txt + quote. A value that
            // already begins with quote is used unchanged, even if it does not end with it.
            string quote = StringDecoder2.GetString(1580700880);

            if (!string.IsNullOrEmpty(fileName) && !fileName.StartsWith(quote, System.StringComparison.Ordinal))
            {
                fileName = quote + fileName + quote;
            }

            disposition.SetFileName(fileName);

            if (!string.IsNullOrEmpty(name) && !name.StartsWith(quote, System.StringComparison.Ordinal))
            {
                name = quote + name + quote;
            }

            // When called from SetCookie, name is null here and reaches SetName unchanged.
            disposition.SetName(name);
            ((System.Collections.Specialized.NameValueCollection)content.GetHeaders())[StringDecoder2.GetString(1580272839)] = disposition.ToString();
        }

        // The call goes straight to base.AddPart and skips this class's AddPart override, because
        // the header has already been handled above.
        base.AddPart(content);
    }
}
