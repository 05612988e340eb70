using System;

internal sealed class SpaceDelimiter : ContentElementBase
{
    /// <summary>
    /// Single space text.
    /// </summary>
    public static readonly string Separator = new string(new[] { ' ' });

    /// <summary>
    /// Both the name and ToString return the single space.
    /// </summary>
    public override string GetName()
    {
        return Separator;
    }

    /// <summary>
    /// Appends a space to the rendering context.
    /// </summary>
    /// <param name="context">Rendering context.</param>
    public override void Apply(RenderContext2 context)
    {
        context.AppendSpace();
    }

    /// <summary>
    /// Returns 0 for every value.
    /// </summary>
    public override int Find(string value)
    {
        return 0;
    }

    public override string ToString()
    {
        return Separator;
    }
}
