/// <summary>
/// A COM-visible result object whose members each carry a camelCase API name. It reports the result
/// kind and its number, string and boolean values. It hands out nodes one at a time through
/// IterateNext or by index through SnapshotItem.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Definition, ComponentVersion(AttributeTarget.Interface)]
interface IXPathResult
{
    [ApiName("resultType")]
    ResultKind ResultType { get; }
    [ApiName("numberValue")]
    double NumberValue { get; }
    [ApiName("stringValue")]
    string StringValue { get; }
    [ApiName("booleanValue")]
    bool BooleanValue { get; }
    [ApiName("singleNodeValue")]
    [Legacy]
    DocumentNode SingleNodeValue { get; }
    [ApiName("invalidIteratorState")]
    bool InvalidIteratorState { get; }
    [ApiName("snapshotLength")]
    int SnapshotLength { get; }
    [ApiName("iterateNext")]
    DocumentNode IterateNext();
    [ApiName("snapshotItem")]
    [Legacy]
    DocumentNode SnapshotItem(int index);
}
