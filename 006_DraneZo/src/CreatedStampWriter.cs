using System;

/// <summary>
/// Writes one element whose attributes hold the current user name and the local time, formatted
/// with a looked-up pattern.
/// </summary>
internal sealed class CreatedStampWriter : XmlWriterBase
{
    public void WriteCreatedStamp()
    {
        blaw.WriteStartElement(StringTable5.Lookup(-844418087));
        blaw.WriteAttributeString(StringTable5.Lookup(-844731958), Environment.UserName);
        // DateTime.Now is local time, so the stamp carries no time-zone offset.
        DateTime dateTime = DateTime.Now;
        blaw.WriteAttributeString(StringTable5.Lookup(-844942965), dateTime.ToString(StringTable5.Lookup(-844731850)));
        blaw.WriteEndElement();
    }

    public override string ElementName()
    {
        return StringTable5.Lookup(-844418066);
    }
}
