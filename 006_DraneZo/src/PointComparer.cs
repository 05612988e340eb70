/*
 * Orders two WordBox values by dmos and then dmor for the ArgumentDispatcher two-value call,
 * through one shared Instance.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class PointComparer : ArgumentDispatcher
{
    public static PointComparer Instance = new PointComparer();
    public override double CallTwoDouble(double d2, object o1, double d1, object o2)
    {
        // Each box comes from its object argument unless that argument is the StringOps.ahgf
        // sentinel, in which case the paired double is used; rect1 pairs o2 with d1, rect2 pairs
        // o1 with d2.
        var rect1 = o2 == StringOps.ahgf ? (WordBox)(object)d1 : (WordBox)o2;
        var rect2 = o1 == StringOps.ahgf ? (WordBox)(object)d2 : (WordBox)o1;

        // Returns -1 when rect2 has the larger dmos and 1 when it has the smaller; on a tie the
        // larger dmor gives 1, so the two keys sort in opposite directions.
        if (rect2.dmos > rect1.dmos) return -1;
        if (rect2.dmos < rect1.dmos) return 1;

        if (rect2.dmos == rect1.dmos)
        {
            if (rect2.dmor > rect1.dmor) return 1;
            if (rect2.dmor < rect1.dmor) return -1;
        }

        return 0;
    }
}
