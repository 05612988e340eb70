/*
 * Acts as a scale calculator whose answers never depend on its inputs. ScaleX and ScaleY both
 * return the same fixed jitter mode for every glyph code and size, on every instance.
 */
using System.Drawing.Drawing2D;

internal sealed class ConstantResolverSource : IScaleCalculator
{
    private ResolverOwner owner;
    private ResolverSettings settings;
    private readonly string name;
    
    public ConstantResolverSource(ResolverOwner resolverOwner, ResolverSettings resolverSettings, string resolverName)
    {
        owner = resolverOwner;
        settings = resolverSettings;
        name = resolverName;
    }

    public JitterMode ScaleX(GlyphCode code, double size)
    {
        return JitterMode.Jitter_JitterHigh;
    }

    public JitterMode ScaleY(GlyphCode code, double size)
    {
        return JitterMode.Jitter_JitterHigh;
    }
}
