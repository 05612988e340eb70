/*
 * Document node contract that combines shape, DOM and property node views. It gives navigation to
 * the parent, next sibling, children, container and shape, accessors for value, state, filter and
 * style, and reads of options, defaults and raw data. Reset and Attach change the node, and
 * FilterChildren takes a recursive flag.
 */
namespace DraneZo
{
    internal interface IDocumentNode : IShapeNode, IDomNode, IPropertyNode
    {
        IPropertyDictionary GetOwner4();
        ITextValue2 GetValue();
        void SetValue(ITextValue2 value);
        IItemCollection2 GetSource();
        cmh GetState();
        void SetState(cmh state);
        IPropertyDictionary GetParent();
        INodeList GetKind();
        IDomNode GetNext();
        void SetNext(IDomNode next);
        IPropertyDictionary GetProperties();
        IAttributeMap3 GetChildren();
        IFontResources GetAttributes2();
        IPropertyDictionary GetContainer();
        IShapeNode GetShape();
        IAttributeMap2 GetFilter();
        void SetFilter(IAttributeMap2 filter);
        XmpMetadata GetStyle();
        void SetStyle(XmpMetadata style);
        hyb GetOptions();
        IPropertyDictionary GetDefaults();
        /// <summary>
        /// Metadata can be supplied as an XmpMetadata object or as raw bytes, and both forms take
        /// the same replace flag.
        /// </summary>
        void SetMetadata(XmpMetadata metadata, bool replace);
        void SetMetadata(byte[] data, bool replace);
        object GetData();
        void Reset();
        void Attach(string name, IDomNode node);
        IAttributeMap3 FilterChildren(bool recursive);
    }
}
