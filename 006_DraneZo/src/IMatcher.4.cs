/*
 * Register takes irk rules, and Match maps a may input to a LayoutKind. Match can be called with
 * or without an int start argument.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IMatcher
{
    void Register(irk rule);

    LayoutKind Match(may input);

    LayoutKind Match(may input, int start);
}
