/// <summary>
/// Script-exposed link with a read-only href value of type SvgString.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[bdb]
[Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal 
    interface IHyperlink {
        [DomName("href")]
        SvgString Href { get; } 
    }
