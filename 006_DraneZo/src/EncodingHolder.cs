/*
 * Keeps a media type and an encoding name together in the single string value of NamedValueEntry.
 * The web name is read back through HtmlEncodingSniffer, and the string is rebuilt from a format
 * whenever either part changes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class EncodingHolder: NamedValueEntry
{
    public string GetWebName()
    {
        var self = this;

        return HtmlEncodingSniffer
            .GetEncodingFromLabel(self.GetValue())
            ?.WebName;
    }

    public void SetWebName(string webName)
    {
        var self = this;
        self.SetValue(
            string.Format(
                StringDecoder2.GetString(1580270093),
                self.GetEncoding(),
                webName));
    }

    public MediaType GetEncoding()
    {
        var self = this;

        if (self.GetValue() == null)
        {
            return null;
        }

        return (MediaType)self.GetValue();
    }

    public void SetEncoding(MediaType mediaType)
    {
        var self = this;

        // The current web name is read before SetValue overwrites the value, so it is kept
        // alongside the new media type; when none is found, the one-argument format is used
        // instead.
        var encoding = self.GetWebName();

        if (!string.IsNullOrEmpty(encoding))
        {
            self.SetValue(
                string.Format(
                    StringDecoder2.GetString(1580270093),
                    mediaType,
                    encoding));
        }
        else
        {
            self.SetValue(
                string.Format(
                    StringDecoder2.GetString(1580725153),
                    mediaType));
        }
    }
}
