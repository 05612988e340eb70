/*
 * DOM-named XPathResult marked with ObsoleteMarker, exposing the result type and typed number,
 * string, boolean and single-node values. Results are read either by iteration through iterateNext
 * and invalidIteratorState, or as a snapshot through snapshotLength and snapshotItem. The
 * single-node value and snapshot items return Config and carry NullableHint.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IXPathResult
{
    [DomName("resultType")]
    dye ResultType { get; }

    [DomName("numberValue")]
    double NumberValue { get; }

    [DomName("stringValue")]
    string StringValue { get; }

    [DomName("booleanValue")]
    bool BooleanValue { get; }

    [DomName("singleNodeValue"), NullableHint]
    Config SingleNodeValue { get; }

    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [DomName("snapshotLength")]
    int SnapshotLength { get; }

    [DomName("iterateNext")]
    Config IterateNext();

    [DomName("snapshotItem"), NullableHint]
    Config SnapshotItem(int p0);
}
