internal abstract partial class ElementBase8<T0> : INodeSelector, IRenderer4 where T0 : SvgElement, abth
{
    private INodeSelector parent;
    private bool cached;
    /// <summary>
    /// Filled on first use from CreateAttributeMap and then reused for the life of the object.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Func<T0, ICloneableValue>> attributeMap;
    private T0 element;

    protected abstract ShadingType2 GetElementKind();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract ShadingType2 GetOutput();

    protected abstract System.Collections.Generic.Dictionary<string, System.Func<T0, ICloneableValue>> CreateAttributeMap();

    public abstract ITypedObject RenderAsync(IRenderingSession session, IRenderContext3 context, float scale, System.Threading.CancellationToken cancellationToken);

    protected ElementBase8(T0 element)
    {
        SetElement(element);
    }

    protected T0 GetElement()
    {
        return element;
    }

    private void SetElement(T0 value)
    {
        element = value;
    }

    /// <summary>
    /// Shorthand for ResolveValue when the component name and the attribute name are the same
    /// string.
    /// </summary>
    protected TValue GetValue<TValue>(string name) where TValue : ICloneableValue
    {
        return ResolveValue<TValue>(name, name);
    }

    /// <summary>
    /// A component found under componentName wins. Only when GetComponent returns null does the
    /// lookup fall back to the subclass attribute map under attributeName, calling the stored
    /// delegate on the wrapped element.
    /// </summary>
    protected TValue ResolveValue<TValue>(string componentName, string attributeName) where TValue : ICloneableValue
    {
        TValue result = GetComponent<TValue>(componentName);
        if (result != null)
        {
            return result;
        }
        // A name missing from the map makes the dictionary indexer throw KeyNotFoundException, and
        // the cast throws InvalidCastException if the delegate returns a different ICloneableValue
        // type.
        result = (TValue)GetAttributeMap()[attributeName].Invoke(GetElement());
        return result;
    }

    private System.Collections.Generic.Dictionary<string, System.Func<T0, ICloneableValue>> GetAttributeMap()
    {
        if (attributeMap == null)
        {
            attributeMap = CreateAttributeMap();
        }
        return attributeMap;
    }

    protected string GetName()
    {
        return GetElement().hmea.AnimVal;
    }

    /// <summary>
    /// Scans the element's children for the first one whose key from AttributeAccessor.cudx is in
    /// keys, then gathers that child and every later matching sibling in document order.
    /// </summary>
    public System.Collections.Generic.List<Element6> SelectNodes(System.Collections.Generic.List<AttributeKey3> keys)
    {
        Element6 node = GetElement().FirstElementChild;
        for (; node != null; node = node.NextElementSibling)
        {
            if (keys.Contains(AttributeAccessor.cudx(node).fexz))
            {
                break;
            }
        }
        // A non-null result always holds at least one node, because the list starts with the first
        // match.
        if (node != null)
        {
            System.Collections.Generic.List<Element6> selected = new System.Collections.Generic.List<Element6>();
            selected.Add(node);
            node = node.NextElementSibling;
            for (; node != null; node = node.NextElementSibling)
            {
                if (keys.Contains(AttributeAccessor.cudx(node).fexz))
                {
                    selected.Add(node);
                }
            }
            return selected;
        }
        // With no matching child, the search moves to the selector returned by cvjp(); null comes
        // back only when that is null too.
        if (cvjp() == null)
        {
            return null;
        }
        return cvjp().SelectNodes(keys);
    }
}
