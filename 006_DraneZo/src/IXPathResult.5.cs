/*
 * Script binding for the DOM XPathResult: the result type, the number, string, boolean or
 * single-node value, iterator validity, and snapshot and iteration access.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserExposed]
[Binding((DomVersion)3)]
internal interface IXPathResult
{
    [CssName("resultType")]
    spu ResultType { get; }

    [CssName("numberValue")]
    double NumberValue { get; }

    [CssName("stringValue")]
    string StringValue { get; }

    [CssName("booleanValue")]
    bool BooleanValue { get; }

    [CssName("singleNodeValue")]
    [xhu]
    DomNode SingleNodeValue { get; }

    [CssName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    /// <summary>
    /// In the DOM XPath model, snapshotLength and snapshotItem serve snapshot result types and
    /// iterateNext serves iterator types.
    /// </summary>
    [CssName("snapshotLength")]
    int SnapshotLength { get; }

    [CssName("iterateNext")]
    DomNode IterateNext();

    [CssName("snapshotItem")]
    [xhu]
    DomNode SnapshotItem(int index);
}
