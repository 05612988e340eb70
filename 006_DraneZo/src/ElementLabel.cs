/// <summary>
/// Wraps decoded text around ftry's text, left out when ftry is null, plus a separator and the tag
/// value, dropped when it is zero; GetWrapped yields ftry as Token2 or null.
/// </summary>
sealed class ElementLabel : IndexedBase {
    internal Token2 GetWrapped()
    {
        return ftry as Token2;
    }

    public override string ToString()
    {
        string s0= StringDecoder2.GetString(1580711038);
        int position = GetTagValue();

        string suffix = s0 + position.ToString();
        if (GetTagValue() == 0)
        {
            suffix=string.Empty;
        }

        if (ftry == null)
                return StringDecoder2.GetString(1580710920) + suffix + StringDecoder2.GetString(1580704161);
	    
        return StringDecoder2.GetString(1580710920) + ftry.__n3bc44d7e6121b3bcfd020a9e() + suffix + StringDecoder2.GetString(1580704161);
    }
}
