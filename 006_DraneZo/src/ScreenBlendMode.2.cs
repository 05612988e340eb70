/*
 * Blends a source color with a backdrop per channel, in a float overload and a Vector4 overload
 * that give the same result. Both premultiply each color by its own alpha and pass the pair to a
 * BlendChannel method, which branches on whether twice the backdrop value exceeds the backdrop
 * alpha. Both set alpha to sourceAlpha + backdropAlpha - sourceAlpha*backdropAlpha.
 */
using System;

internal sealed class ScreenBlendMode : MatrixTransformBase
{
    /// <summary>
    /// ColorBlendState and AlphaBlendState hold identical formulas; the Vector4 overload uses the
    /// first and the float overload uses the second.
    /// </summary>
    private sealed class ColorBlendState
    {
        public float BackdropAlpha;
        public float SourceAlpha;
        internal float BlendChannel(float source, float backdrop)
        {
            // Example with both alphas at 1 and source 1: backdrop 0.2 gives 0.4 here, while
            // backdrop 0.8 takes the second formula and gives 2 + 1.6 - 1.6 - 1 = 1.
            if (2f * backdrop <= BackdropAlpha)
            {
                return 2f * source * backdrop + source * (1f - BackdropAlpha) + backdrop * (1f - SourceAlpha);
            }
            return source * (1f + BackdropAlpha) + backdrop * (1f + SourceAlpha) - 2f * backdrop * source - BackdropAlpha * SourceAlpha;
        }
    }

    private sealed class AlphaBlendState
    {
        public float BackdropAlpha;
        public float SourceAlpha;
        internal float BlendChannel(float source, float backdrop)
        {
            if (2f * backdrop <= BackdropAlpha)
            {
                return 2f * source * backdrop + source * (1f - BackdropAlpha) + backdrop * (1f - SourceAlpha);
            }
            return source * (1f + BackdropAlpha) + backdrop * (1f + SourceAlpha) - 2f * backdrop * source - BackdropAlpha * SourceAlpha;
        }
    }

    public override void __n7102807eefa71fabad004834(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
    {
        ScreenBlendMode.AlphaBlendState state = new ScreenBlendMode.AlphaBlendState();
        state.BackdropAlpha = backdropAlpha;
        state.SourceAlpha = sourceAlpha;
        // The delegate reads the alphas from state, so both fields must be set before it is
        // invoked.
        Func<float, float, float> blend = state.BlendChannel;
        red = blend(sourceRed * state.SourceAlpha, backdropRed * state.BackdropAlpha);
        green = blend(sourceGreen * state.SourceAlpha, backdropGreen * state.BackdropAlpha);
        blue = blend(sourceBlue * state.SourceAlpha, backdropBlue * state.BackdropAlpha);
        alpha = state.SourceAlpha + state.BackdropAlpha - state.SourceAlpha * state.BackdropAlpha;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 backdrop)
    {
        ScreenBlendMode.ColorBlendState state = new ScreenBlendMode.ColorBlendState();
        state.SourceAlpha = source.W;
        state.BackdropAlpha = backdrop.W;
        Func<float, float, float> blend = state.BlendChannel;
        // Color channels come from gzol, Y and gzon, and are read back from the Vector3 as X, Y
        // and blpu.
        Vector3 sourceColor = new Vector3(source.gzol, source.Y, source.gzon) * state.SourceAlpha;
        Vector3 backdropColor = new Vector3(backdrop.gzol, backdrop.Y, backdrop.gzon) * state.BackdropAlpha;
        float red = blend(sourceColor.X, backdropColor.X);
        float green = blend(sourceColor.Y, backdropColor.Y);
        float blue = blend(sourceColor.blpu, backdropColor.blpu);
        return new Vector4(red, green, blue, state.SourceAlpha + state.BackdropAlpha - state.SourceAlpha * state.BackdropAlpha);
    }
}
