/*
 * Exposes the HTMLTableColElement script properties align, ch, chOff, span, vAlign and width, each
 * under its own aij.aix key. The string getters read through cmqv with string.Empty as the second
 * argument, and every setter writes through cmqx.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("HTMLTableColElement")]
[Attribute2((IAttributeValue2)1)]
internal sealed class TableColumnElement : hkk
{
    [BindingName("align")]
    public string Align
    {
        get
        {
            return cmqv(aij.aix.ajru, string.Empty);
        }
        set
        {
            cmqx(aij.aix.ajru, value);
        }
    }

    /// <summary>
    /// The C# name Character is bound to the script name ch.
    /// </summary>
    [BindingName("ch")]
    public string Character
    {
        get
        {
            return cmqv(aij.aix.ajug, string.Empty);
        }
        set
        {
            cmqx(aij.aix.ajug, value);
        }
    }

    [BindingName("chOff")]
    public string ChOff
    {
        get
        {
            return cmqv(aij.aix.ajuh, string.Empty);
        }
        set
        {
            cmqx(aij.aix.ajuh, value);
        }
    }

    /// <summary>
    /// Span has only a setter, which passes the int to cmqx.
    /// </summary>
    [BindingName("span")]
    public int Span
    {
        set
        {
            cmqx(aij.aix.ajvb, value);
        }
    }

    [BindingName("vAlign")]
    public string VAlign
    {
        get
        {
            return cmqv(aij.aix.ajun, string.Empty);
        }
        set
        {
            cmqx(aij.aix.ajun, value);
        }
    }

    [BindingName("width")]
    public string Width
    {
        get
        {
            return cmqv(aij.aix.ajrl, string.Empty);
        }
        set
        {
            cmqx(aij.aix.ajrl, value);
        }
    }
}
