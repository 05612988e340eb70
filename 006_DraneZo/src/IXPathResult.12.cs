/*
 * Mirrors a DOM XPath result. It exposes a ResultType, number, string, boolean and single-node
 * values, and an invalidIteratorState flag. It also offers snapshotLength with snapshotItem for
 * indexed access, and iterateNext for stepping through results. SvgElement attributes give each
 * member its camelCase name, and singleNodeValue and snapshotItem are also marked ClientOnly.
 */
using System.Dynamic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[ElementKind(ApiLevel.Level3)]
internal interface IXPathResult
{
    [SvgElement("resultType")]
    ouh ResultType
    {
        get;
    }

    [SvgElement("numberValue")]
    double NumberValue
    {
        get;
    }

    [SvgElement("stringValue")]
    string StringValue
    {
        get;
    }

    [SvgElement("booleanValue")]
    bool BooleanValue
    {
        get;
    }

    [SvgElement("singleNodeValue")]
    [ClientOnly]
    ChildNode SingleNodeValue
    {
        get;
    }

    [SvgElement("invalidIteratorState")]
    bool InvalidIteratorState
    {
        get;
    }

    [SvgElement("snapshotLength")]
    int SnapshotLength
    {
        get;
    }

    [SvgElement("iterateNext")]

    ChildNode IterateNext();

    [SvgElement("snapshotItem")]
    [ClientOnly]

    ChildNode SnapshotItem(int index);
}
