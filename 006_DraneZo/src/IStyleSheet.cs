/*
 * Declares a COM-visible style sheet with type, a settable disabled flag, owner node, parent
 * sheet, href, title and media.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface IStyleSheet {
    string Type {
        get;
    }
    bool Disabled {
        get;
        set;
    }
    Node4 OwnerNode {
        get;
    }
    IStyleSheet GetParentStyleSheet();
    string GetHref();
    string Title {
        get;
    }
    IStringList Media {
        get;
    }
}
