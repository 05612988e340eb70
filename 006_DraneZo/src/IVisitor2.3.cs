/*
 * Declares one Visit method that takes an HtmlElement together with an iaa context argument.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IVisitor2
{
    void Visit(HtmlElement element, iaa context);
}
