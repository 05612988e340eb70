/*
 * Script-visible counterpart of the DOM XPathResult that maps its result type, typed values,
 * iteration and snapshot members to their DOM names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[Priority(PriorityLevel.Level3)]
internal interface IXPathResult
{
    [DomName("resultType")]
    XPathNodeKind ResultType { get; }
    [DomName("numberValue")]
    double NumberValue { get; }
    [DomName("stringValue")]
    string StringValue { get; }
    [DomName("booleanValue")]
    bool BooleanValue { get; }
    [DomName("singleNodeValue")]
    [gwt]
    Node3 SingleNodeValue { get; }
    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }
    [DomName("snapshotLength")]
    int SnapshotLength { get; }
    /// <summary>
    /// As in the DOM, iterateNext steps through an iterator result, while snapshotItem indexes a
    /// snapshot of snapshotLength items.
    /// </summary>
    [DomName("iterateNext")]
    Node3 IterateNext();
    [DomName("snapshotItem")]
    [gwt]
    Node3 SnapshotItem(int index);
}
