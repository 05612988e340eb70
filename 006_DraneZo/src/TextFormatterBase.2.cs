/*
 * Abstract formatter that formats an expression in a namespace scope and compares two resource
 * paths.
 */
using System.Xml.XPath;
internal abstract class TextFormatterBase
{
  public abstract string Format(string exprn, NamespaceScope iterNSRslvr);

  public abstract string Compare(
    ResourceUrl iPath,
    ResourceUrl oPath,
    bool raise);
}
