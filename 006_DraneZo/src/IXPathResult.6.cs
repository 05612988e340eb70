/// <summary>
/// A COM-visible XPath result with camelCase script names. ResultType, a jly, tells which of the
/// number, string, boolean or node values applies. Single-node and snapshot reads return
/// DomNodeBase, and GetSnapshotItem takes an index alongside SnapshotLength. IterateNext walks
/// results one at a time, and InvalidIteratorState flags when that iteration can no longer
/// continue.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[yov]
[Provider(ProviderKind.Interface)]
internal interface IXPathResult {
    [SerialName("resultType")]
    jly ResultType {
        get;
    }
    [SerialName("numberValue")]
    double NumberValue {
        get;
    }
    [SerialName("stringValue")]
    string StringValue {
        get;
    }
    [SerialName("booleanValue")]
    bool BooleanValue {
        get;
    }
    [SerialName("singleNodeValue")]
    [pcp]
    DomNodeBase SingleNodeValue {
        get;
    }
    [SerialName("invalidIteratorState")]
    bool InvalidIteratorState {
        get;
    }
    [SerialName("snapshotLength")]
    int SnapshotLength {
        get;
    }
    [SerialName("iterateNext")]
    DomNodeBase IterateNext();
    [SerialName("snapshotItem")]
    [pcp]
    DomNodeBase GetSnapshotItem(int index);
}
