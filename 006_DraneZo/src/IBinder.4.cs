/*
 * Declares eight Bind overloads, and each returns jki for a ysn target. Each of four source types
 * (fcd, shr, auu, qgw) is paired once with a string name and once with an IStreamArchive, so the
 * compiler picks the overload from the source type and the third argument.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IBinder
{
    jki Bind(ysn target, fcd source, string name);

    jki Bind(ysn target, fcd source, IStreamArchive archive);

    jki Bind(ysn target, shr source, string name);

    jki Bind(ysn target, shr source, IStreamArchive archive);

    jki Bind(ysn target, auu source, string name);

    jki Bind(ysn target, auu source, IStreamArchive archive);

    jki Bind(ysn target, qgw source, string name);

    jki Bind(ysn target, qgw source, IStreamArchive archive);
}
