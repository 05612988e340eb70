/// <summary>
/// Exposes an XPath evaluation result to script, with each member bound under its own name. Scalar
/// results come through numberValue, stringValue and booleanValue. Nodes come through
/// singleNodeValue, iterateNext and snapshotItem, with snapshotLength and invalidIteratorState
/// alongside.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface XPathResult {
    [BindingName("resultType")]
    XPathResultType resultType {
        get;
    }

    [BindingName("numberValue")]
    double numberValue {
        get;
    }

    [BindingName("stringValue")]
    string stringValue {
        get;
    }

    [BindingName("booleanValue")]
    bool booleanValue {
        get;
    }

    [BindingName("singleNodeValue")]
    [ExecutionHint]
    NodeRef singleNodeValue {
        get;
    }

    [BindingName("invalidIteratorState")]
    bool invalidIteratorState {
        get;
    }

    [BindingName("snapshotLength")]
    int snapshotLength {
        get;
    }

    [BindingName("iterateNext")]
    NodeRef iterateNext();

    [BindingName("snapshotItem")]
    [ExecutionHint]
    NodeRef snapshotItem(int index);
}
