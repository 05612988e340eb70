/*
 * Wraps an XPath evaluation result as a DOM XPathResult object. The constructor picks the result
 * type, builds the underlying nft result from the value and records the owner's fudq counter.
 * NextNode steps a shared enumerator, while SnapshotLength and GetNodeAt read an indexed list. The
 * value properties forward to nft. Once the owner's fudq differs from the recorded one,
 * InvalidIteratorState reports true and NextNode calls ParseErrors.dsoz before it tries to step.
 */
using System.Collections.Generic;
using System.Xml.XPath;

[ElementMarker]
[DomName("XPathResult")]
internal sealed class XPathResultAdapter : NotifyingObject, hur
{
    private readonly vah _resultType;
    private static readonly Dictionary<XPathResultType, vah> _typeMap;
    private readonly nft _result;
    private ElementInfo _owner;
    private ulong _version;

    static XPathResultAdapter()
    {
        _typeMap = new Dictionary<XPathResultType, vah>();
        _typeMap.Add(XPathResultType.String, (vah)2);
        _typeMap.Add(XPathResultType.Boolean, (vah)3);
        _typeMap.Add(XPathResultType.NodeSet, (vah)4);
        _typeMap.Add(XPathResultType.Number, (vah)1);
    }

    public XPathResultAdapter(object value, vah requestedType, XPathResultType xpathType, ElementInfo owner)
    {
        // A requestedType of 0 means none was requested, and the type is then looked up from the
        // XPath type. Only String, Boolean, NodeSet and Number are in the map, so any other
        // XPathResultType makes the lookup throw KeyNotFoundException.
        _resultType = requestedType != 0 ? requestedType : _typeMap[xpathType];
        _result = nft.dogu(value, _resultType, xpathType, owner);
        _owner = owner;
        _version = owner.fudq;
    }

    public SourceItem NextNode()
    {
        if (_version != _owner.fudq)
        {
            ParseErrors.dsoz();
        }

        // The same enumerator is returned on each call, so every call advances one node and
        // returns null once it is exhausted.
        if (!_result.__n7e642fcff79dcb9705bc557c().MoveNext())
        {
            return null;
        }

        return ((byx)(object)_result.__n7e642fcff79dcb9705bc557c().Current).arwh();
    }

    public vah ResultType
    {
        get { return _resultType; }
    }

    public int SnapshotLength
    {
        get { return _result.__nf9697956d1796e80c831b9d5().Count; }
    }

    public SourceItem GetNodeAt(int index)
    {
        // An out-of-range index gives null instead of throwing; for example, index 3 on a 3-node
        // snapshot gives null.
        if (index < 0 || index >= _result.__nf9697956d1796e80c831b9d5().Count)
        {
            return null;
        }

        return _result.__nf9697956d1796e80c831b9d5()[index];
    }

    public bool InvalidIteratorState
    {
        get { return _version != _owner.fudq; }
    }

    public double NumberValue
    {
        get { return _result.__nd05000f4d837998d210200aa(); }
    }

    public string StringValue
    {
        get { return _result.__nacca31e2020e2a4f3633388b(); }
    }

    public bool BooleanValue
    {
        get { return _result.__n3a2f09ca3c585ccf88c3ee9c(); }
    }

    public SourceItem SingleNodeValue
    {
        get { return _result.__nefbed9721aa2d1656e0db4e5(); }
    }
}
