/*
 * Exposes an XPath result to script under its DOM binding names. It gives the result type, the
 * number, string and boolean values, a single node, the iterator state and the snapshot length,
 * and it provides iterateNext and snapshotItem for walking node results.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)3)]
internal interface IXPathResult
{
    [BindingName("resultType")]
    sr ResultType { get; }

    [BindingName("numberValue")]
    double NumberValue { get; }

    [BindingName("stringValue")]
    string StringValue { get; }

    [BindingName("booleanValue")]
    bool BooleanValue { get; }

    [BindingName("singleNodeValue")]
    [DomMethod]
    INodeOptions SingleNodeValue { get; }

    [BindingName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [BindingName("snapshotLength")]
    int SnapshotLength { get; }

    [BindingName("iterateNext")]
    INodeOptions IterateNext();

    [BindingName("snapshotItem")]
    [DomMethod]
    INodeOptions SnapshotItem(int index);
}
