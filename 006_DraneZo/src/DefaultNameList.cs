/*
 * Preset text options: four decoded names as values, the first of them also as subject, with the
 * vertical and embedded flags set.
 */
using System.Collections.Generic;

internal sealed class DefaultNameList : TextOptions2
{
    public DefaultNameList()
    {
        Values = new List<string>(new string[4]
        {
            StringDecoder2.GetString(1580722351),
            StringDecoder2.GetString(1580411365),
            StringDecoder2.GetString(1580411377),
            StringDecoder2.GetString(1580722336)
        });
        Subject = StringDecoder2.GetString(1580722351);
        IsVertical = true;
        IsEmbedded = true;
    }
}
