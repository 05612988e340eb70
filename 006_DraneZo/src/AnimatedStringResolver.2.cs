/*
 * Resolves a style value to a normalized string, taking the animated value when the options ask
 * for it.
 */
using System;

internal sealed class AnimatedStringResolver : ValueResolver<StyleValue>
{
    public override string ResolveString(StyleValue value, ResolveOptions options)
    {
        return ValueHelper.Normalize<string>(options.UseAnimated() ? value.AnimVal : value.BaseVal);
    }
}
