internal sealed class UserStampWriter : XmlSection
{
    public void WriteUserStamp()
    {
        (base._writer).WriteStartElement(ResourceStrings.GetText(-923977737));
        (base._writer).WriteAttributeString(ResourceStrings.GetText(-924826194), System.Environment.UserName);
        // Local time, not UTC: the stamp carries the writing machine's clock and time zone,
        // formatted by the resource pattern.
        System.DateTime now = System.DateTime.Now;
        (base._writer).WriteAttributeString(ResourceStrings.GetText(-924514859), now.ToString(ResourceStrings.GetText(-924825982)));
        (base._writer).WriteEndElement();
    }

    public override string ElementName()
    {
        return ResourceStrings.GetText(-923990014);
    }
}
