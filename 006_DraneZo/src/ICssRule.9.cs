/// <summary>
/// COM-visible rule contract with a short type code, settable text, and links to its parent sheet
/// and parent rule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSRule")]
[ComInterfaceType(ComponentPriority.High)]
internal interface ICssRule{[ScriptName("type")]short Type{get;}
[ScriptName("cssText")]string CssText{get;set;}
[ScriptName("parentStyleSheet")]ICssStyleSheet ParentStyleSheet{get;}
[ScriptName("parentRule")]ICssRule ParentRule{get;}
}
