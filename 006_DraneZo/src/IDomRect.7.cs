/*
 * Exposes a writable DOMRect to script, adding setters for x, y, width and height over
 * IDomRectReadOnly.
 */
using DraneZo.Annotations;


[AccessHint]
[ScriptName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    [ScriptName("x")]
    double X { get; set; }

    [ScriptName("y")]
    double Y { get; set; }

    [ScriptName("width")]
    double Width { get; set; }

    [ScriptName("height")]
    double Height { get; set; }

}
