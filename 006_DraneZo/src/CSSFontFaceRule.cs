/*
 * Declares a COM-visible rule interface that extends ICssRule and adds only one member, a
 * read-only Style declaration.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [AccessHint]
    [ScriptName("CSSFontFaceRule")]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
       internal interface CSSFontFaceRule : ICssRule
    {
        ICssStyleDeclaration2 Style
        {
            get;
        }
    }
