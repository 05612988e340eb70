/// <summary>
/// COM-visible, script-facing XPath result whose DomName strings follow the DOM XPathResult,
/// offering typed values alongside iterator and snapshot access.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomScriptable]
[Reveal(RevealOrder.Exposed)]
internal interface IXPathResult
{
    [DomName("resultType")]
    XPathResultType ResultType
    {
        get;
    }

    [DomName("numberValue")]
    double NumberValue
    {
        get;
    }

    [DomName("stringValue")]
    string StringValue
    {
        get;
    }

    [DomName("booleanValue")]
    bool BooleanValue
    {
        get;
    }

    [DomName("singleNodeValue")]
    [DomNullable]
    ChildNode SingleNodeValue
    {
        get;
    }

    [DomName("invalidIteratorState")]
    bool InvalidIteratorState
    {
        get;
    }

    [DomName("snapshotLength")]
    int SnapshotLength
    {
        get;
    }

    /// <summary>
    /// In the DOM XPath model, iterateNext walks iterator results and invalidIteratorState tells
    /// whether that walk is no longer valid.
    /// </summary>
    [DomName("iterateNext")]
    ChildNode IterateNext();

    /// <summary>
    /// Like SingleNodeValue, this is marked DomNullable, since either may yield no node.
    /// </summary>
    [DomName("snapshotItem")]
    [DomNullable]
    ChildNode SnapshotItem(int index);
}
