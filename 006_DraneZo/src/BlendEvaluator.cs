/*
 * Composites a source color onto a backdrop using a piecewise formula per channel, in a scalar
 * overload and a Vector4 overload. Both overloads premultiply each color by its own alpha and pass
 * the channels through a nested state object that holds the two alphas. Both return Sa + Ba -
 * Sa*Ba as the alpha. The two nested classes carry identical formulas, so the overloads agree for
 * the same inputs.
 */
using System;
using System.Numerics;

internal sealed class BlendEvaluator : IColorTransform {
    private sealed class BlendState {
        public float Alpha;
        public float Beta;

        /// <summary>
        /// Alpha is the backdrop alpha, Beta is the source alpha, and both inputs arrive
        /// premultiplied. With both alphas 1, source 0.5 and backdrop 0.4 take the first branch
        /// because 0.8 &lt;= 1, giving 2*0.5*0.4 = 0.4.
        /// </summary>
        internal float Blend(float source, float backdrop)
        {
            if(2f * backdrop <= Alpha)
            {
                return 2f * source * backdrop + source * (1f - Alpha) + backdrop * (1f - Beta);
            }
            return source * (1f + Alpha) + backdrop * (1f + Beta) - 2f * backdrop * source - Alpha * Beta;
        }
    }

    /// <summary>
    /// Has the same fields and formula as BlendState, and is used by the Vector4 overload.
    /// </summary>
    private sealed class ScreenState {
        public float Alpha;
        public float Beta;

        internal float Screen(float source, float backdrop)
        {
            if(2f * backdrop <= Alpha)
            {
                return 2f * source * backdrop + source * (1f - Alpha) + backdrop * (1f - Beta);
            }
            return source * (1f + Alpha) + backdrop * (1f + Beta) - 2f * backdrop * source - Alpha * Beta;
        }
    }

    public override void ConvertColor(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
    {
        BlendEvaluator.BlendState state = new BlendEvaluator.BlendState();
        state.Alpha = backdropAlpha;
        state.Beta = sourceAlpha;
        Func<float, float, float> func = state.Blend;
        red = func(sourceRed * state.Beta, backdropRed * state.Alpha);
        green = func(sourceGreen * state.Beta, backdropGreen * state.Alpha);
        blue = func(sourceBlue * state.Beta, backdropBlue * state.Alpha);
        // This is the union of the two alphas: 0.5 and 0.5 give 0.75.
        alpha = state.Beta + state.Alpha - state.Beta * state.Alpha;
    }

    public override Vector4 ConvertColor(Vector4 source, Vector4 backdrop)
    {
        BlendEvaluator.ScreenState state = new BlendEvaluator.ScreenState();
        state.Beta = source.W;
        state.Alpha = backdrop.W;
        Func<float, float, float> func = state.Screen;
        Vector3 vector = new Vector3(source.X, source.Y, source.Z) * state.Beta;
        Vector3 vector2 = new Vector3(backdrop.X, backdrop.Y, backdrop.Z) * state.Alpha;
        float x = func(vector.X, vector2.X);
        float y = func(vector.Y, vector2.Y);
        float z = func(vector.Z, vector2.Z);
        return new Vector4(x, y, z, state.Beta + state.Alpha - state.Beta * state.Alpha);
    }
}
