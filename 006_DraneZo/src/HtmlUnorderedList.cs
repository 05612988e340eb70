using System.Runtime.InteropServices;

/// <summary>Provides methods for accessing HTML UL elements in the browser's object model</summary>
/// <hidden/>
[ComVisible(true)]
[ElementMarker]
[ElementName("HTMLUListElement")]
[ExtensionKind(ElementKind.Element)]
internal sealed class HtmlUnorderedList : HtmlElementBase {
    
    /// <summary>In the absence of any other rendering instructions, specifies whether the rendering engine should minimize use of vertical space when rendering each list item.</summary>
    [ElementName("compact")]
    public bool Compact {
        get {
            return AttributeHelper.getBooleanAttribute(this, ElementDefaults.Instance.Compact);
        }
        set {
            // Wrapping the bool means this setter never passes null, although the helper accepts
            // bool?.
            AttributeHelper.setBooleanAttribute(this, ElementDefaults.Instance.Compact, new bool?(value));
        }
    }
    
    /// <summary>This should be a CSS list-style-type value. Reflects the type attribute.</summary>
    [ElementName("type")]
    public string Type {
        get {
            // string.Empty is passed as the default, so an unset type attribute reads as empty
            // rather than null.
            return getAttribute(ElementDefaults.Instance.Type, string.Empty);
        }
        set {
            // Must use the same ElementDefaults key as the getter, or written values are not read
            // back.
            setAttribute(ElementDefaults.Instance.Type, value);
        }
    }
}
