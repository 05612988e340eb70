/*
 * Declares a COM-visible XPath result exposing its type, number, string and boolean values, a
 * single node, iterator state and snapshot length.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IXPathResult
{
    [fxe("resultType")]
    lhz ResultType { get; }

    [fxe("numberValue")]
    double NumberValue { get; }

    [fxe("stringValue")]
    string StringValue { get; }

    [fxe("booleanValue")]
    bool BooleanValue { get; }

    [fxe("singleNodeValue")]
    [jwx]
    ChildNode SingleNodeValue { get; }

    [fxe("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [fxe("snapshotLength")]
    int SnapshotLength { get; }

    /// <summary>
    /// IterateNext gives step-by-step access guarded by InvalidIteratorState, while SnapshotItem
    /// gives indexed access bounded by SnapshotLength.
    /// </summary>
    [fxe("iterateNext")]
    ChildNode IterateNext();

    [fxe("snapshotItem")]
    [jwx]
    ChildNode SnapshotItem(int index);
}
