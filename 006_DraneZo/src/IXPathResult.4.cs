/// <summary>
/// DOM XPathResult contract exposed to script. ResultType gives the result kind, and the number,
/// string, boolean and single-node getters give the typed result, with SingleNodeValue and
/// SnapshotItem marked nullable. IterateNext steps an iterator whose invalid state
/// InvalidIteratorState reports, while SnapshotLength and SnapshotItem give indexed access to a
/// snapshot.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IXPathResult
{
    [DomName("resultType")]
    aaik ResultType { get; }

    [DomName("numberValue")]
    double NumberValue { get; }

    [DomName("stringValue")]
    string StringValue { get; }

    [DomName("booleanValue")]
    bool BooleanValue { get; }

    [DomName("singleNodeValue")]
    [NullableMarker]
    ChildNode SingleNodeValue { get; }

    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [DomName("snapshotLength")]
    int SnapshotLength { get; }

    [DomName("iterateNext")]
    ChildNode IterateNext();

    [DomName("snapshotItem")]
    [NullableMarker]
    ChildNode SnapshotItem(int p0);
}
