/*
 * Mutable set of character formatting: name, size, colour, spacing, italic, underline, strike and
 * script position. It also links to a parent font and to a metrics object. It takes part in a
 * visitor scheme by handing itself to the visitor. Dispose clears the name, metrics and parent
 * references, so their getters return null afterwards.
 */
using System;
using System.Drawing;

internal class TextFormat : IVisitorSink, IDisposable
{
    /// <summary>
    /// Script position of the text; Normal is the default value of the field.
    /// </summary>
    internal enum CIssTypes
    {
        Normal = 0,
        Superscript = 1,
        Subscript = 2,
    }

    private string name;

    /// <summary>
    /// Created eagerly and has no setter, so it is only replaced with null by Dispose.
    /// </summary>
    private Parameter2 metrics = new Parameter2();

    private TextFont parent;

    /// <summary>
    /// Color.Empty marks the colour as unset, which keeps it distinct from any real colour such as
    /// black.
    /// </summary>
    private Color color = Color.Empty;

    private bool underline;

    private CIssTypes script;

    private float size;

    private bool strike;

    private bool italic;

    private float spacing;

    internal TextFormat()
    {
    }

    internal CIssTypes GetScript()
    {
        return script;
    }

    internal void SetScript(CIssTypes value)
    {
        script = value;
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    public bool IsStrike()
    {
        return strike;
    }

    public void SetStrike(bool value)
    {
        strike = value;
    }

    internal float GetSpacing()
    {
        return spacing;
    }

    internal void SetSpacing(float value)
    {
        spacing = value;
    }

    public bool IsItalic()
    {
        return italic;
    }

    public void SetItalic(bool value)
    {
        italic = value;
    }

    public bool IsUnderline()
    {
        return underline;
    }

    public void SetUnderline(bool value)
    {
        underline = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public Parameter2 GetMetrics()
    {
        return metrics;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    internal TextFont GetParent()
    {
        return parent;
    }

    internal void SetParent(TextFont value)
    {
        parent = value;
    }

    public virtual void Accept(IElementVisitor3 visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Returns null before SetName or after Dispose.
    /// </summary>
    public override string ToString()
    {
        return name;
    }

    public void Dispose()
    {
        name = null;
        metrics = null;
        parent = null;
    }
}
