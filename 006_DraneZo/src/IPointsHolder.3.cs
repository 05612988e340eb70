/*
 * COM-visible DOM contract exposing two read-only fjd point lists to script as points and
 * animatedPoints.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Schema;

[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess((AccessFlags)3)]
internal interface IPointsHolder
{
    [DomName("points")]
    fjd Points
    {
        get;
    }

    [DomName("animatedPoints")]
    fjd AnimatedPoints
    {
        get;
    }
}
