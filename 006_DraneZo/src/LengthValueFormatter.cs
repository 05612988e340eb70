/*
 * Formats an animated length from its animated value when context.fdcr() is true, else from its
 * base value, through sox.eoho.
 */
using System.Drawing.Drawing2D;

internal sealed class LengthValueFormatter : ValueFormatter<AnimatedLength>
{
    public override string Format(AnimatedLength length, LengthContext context)
    {
        bnq value;
        if (!context.fdcr())
        {
            value = length.BaseVal;
        }
        else
        {
            value = length.AnimVal;
        }
        return sox.eoho(value);
    }
}
