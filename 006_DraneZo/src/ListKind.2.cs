/*
 * Names two list styles, bullet and numbered, which take the values 0 and 1 by declaration order.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal enum ListKind
{
    BulletList,

    NumberedList
}
