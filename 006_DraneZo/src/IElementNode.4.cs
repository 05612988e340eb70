/*
 * COM-visible element interface marked ExposureLevel.All. On top of IElementNavigation it adds
 * DOM-named children, querySelector and querySelectorAll, and the first, last and count of element
 * children.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IElementNode : IElementNavigation {
    [DomName("children")]
    orb Children {
        get;
    }
    CodeEntry FirstElementChild {
        get;
    }
    CodeEntry LastElementChild {
        get;
    }
    int ChildElementCount {
        get;
    }
    [DomName("querySelector")]
    [mob]
    CodeEntry QuerySelector(string selectors);
    /// <summary>
    /// Returns a Resource, where the single-match querySelector returns a CodeEntry.
    /// </summary>
    [DomName("querySelectorAll")]
    Resource QuerySelectorAll(string selectors);
}
