/*
 * Formats a string in a single call; each implementation decides what the bool flag changes.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IStringFormatter
{
    string Format(string text, bool flag);
}
