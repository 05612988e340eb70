using System.Runtime.InteropServices;

using DraneZo;

/// <summary>
/// Script-visible as CSSMarginRule, with a read-only name and style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible, BindingName("CSSMarginRule"), ElementType(ElementKind.Dom)]
internal interface ICssMarginRule : ICssRule {
    [BindingName("name")] string Name {
        get;
    }

    [BindingName("style")] ICSSStyleDeclaration Style {
        get;
    }
}
