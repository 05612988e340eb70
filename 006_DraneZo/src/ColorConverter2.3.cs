/*
 * Base for color blending: one method takes four source and four target channels and writes four
 * result channels, and the other takes and returns Vector4 values.
 */
using System.Numerics;
internal abstract class ColorConverter2 {
    public abstract void ConvertColor(float source0, float source1, float source2, float source3, float target0, float target1, float target2, float target3, out float result0, out float result1, out float result2, out float result3);
    public abstract Vector4 BlendColor(Vector4 source, Vector4 target);
}
