/*
 * Maps the integer codes 0 and 1 to the Rgb and Gray color types.
 */
using Aspose;
using System;
using System.Text;
using System.Data;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Security;

internal sealed class KindConverter10
{
    public static ColorType2 ToNodeKind(int a)
    {
        if (a == 0)
        {
            return ColorType2.Rgb;
        }
        if (a == 1)
        {
            return ColorType2.Gray;
        }
        // Any other code, negatives included, throws ArgumentException naming the value.
        throw new System.ArgumentException(StringDecoder2.GetString(1581243209) + a.ToString());
    }
}
