using System;
using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

/// <summary>
/// Each setter writes one labelled entry; most intern the value with GetOrAddEntry, while Caption
/// and Hint use CreateName.
/// </summary>
internal sealed class SettingsLabelSetter : SectionWriter5
{
    public void SetDisplayTitle(string value)
    {
        this.Write(StringDecoder2.GetString(1580230524), this.Context.GetOrAddEntry(value));
    }

    public void SetDisplayLabel(string value)
    {
        this.Write(StringDecoder2.GetString(1580230512), this.Context.GetOrAddEntry(value));
    }

    public void SetDisplayNote(string value)
    {
        this.Write(StringDecoder2.GetString(1580230404), this.Context.GetOrAddEntry(value));
    }

    public void SetDisplayCaption(string value)
    {
        this.Write(StringDecoder2.GetString(1580230444), this.Context.CreateName(value));
    }

    public void SetDisplayHint(string value)
    {
        this.Write(StringDecoder2.GetString(1580230463), this.Context.CreateName(value));
    }

    public void SetDisplayText(string value)
    {
        this.Write(StringDecoder2.GetString(1580205862), this.Context.GetOrAddEntry(value));
    }
    public void SetDisplayTooltip(string value)
    {
        this.Write(StringDecoder2.GetString(1580230604), this.Context.GetOrAddEntry(value));
    }
    /// <summary>
    /// Arguments are written as a list without interning.
    /// </summary>
    public void SetDisplayArguments(System.Object[] arguments)
    {
        this.WriteList(StringDecoder2.GetString(1580230594), arguments);
    }
    public void SetDisplaySubtitle(string value)
    {
        this.Write(StringDecoder2.GetString(1580230637), this.Context.GetOrAddEntry(value));
    }
    public void SetDisplayBanner(string value)
    {
        this.Write(StringDecoder2.GetString(1580230631), this.Context.GetOrAddEntry(value));
    }
    public void SetDisplayFooter(string value)
    {
        this.Write(StringDecoder2.GetString(1580230644), this.Context.GetOrAddEntry(value));
    }
    public void SetDisplayStatus(string value)
    {
        this.Write(StringDecoder2.GetString(1580230531), this.Context.GetOrAddEntry(value));
    }
}
