/*
 * Script-visible XPathResult whose read-only properties give the result type and its number,
 * string, boolean or single-node value. It also reports iterator validity and snapshot length.
 * Nodes are read in sequence through iterateNext, or by index through snapshotItem.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.Dual)]
internal interface IXPathResult
{
    [ScriptName("resultType")]
    XPathResultType ResultType
    {
        get;
    }
    [ScriptName("numberValue")]
    double NumberValue
    {
        get;
    }
    [ScriptName("stringValue")]
    string StringValue
    {
        get;
    }
    [ScriptName("booleanValue")]
    bool BooleanValue
    {
        get;
    }
    [ScriptName("singleNodeValue")]
    [ScriptNullable]
    Node2 SingleNodeValue
    {
        get;
    }
    [ScriptName("invalidIteratorState")]
    bool InvalidIteratorState
    {
        get;
    }
    [ScriptName("snapshotLength")]
    int SnapshotLength
    {
        get;
    }
    [ScriptName("iterateNext")]
    Node2 IterateNext();
    [ScriptName("snapshotItem")]
    [ScriptNullable]
    Node2 SnapshotItem(int index);
}
