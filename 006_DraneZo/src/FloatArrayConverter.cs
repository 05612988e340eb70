/*
 * Takes the current scope's ckvt color and converts it to floats. It runs those floats through
 * ConvertComponents with a decoded string argument and pushes each result as a double in array
 * order. It always reports success.
 */
using System;

[Serializable]
internal sealed class FloatArrayConverter : OperatorSet {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580235040);
    }

    public override bool Process(ExecutionContext context) {
        float[] array = ColorMath2.ConvertComponents(StringDecoder2.GetString(1580633118), ColorMath2.ColorToFloats(context.GetCurrentScope().ckvt()));
        for (int i = 0; i < array.Length; i++) {
            context.__n72e6ed4ee229fc2652542484((double)array[i]);
        }
        return true;
    }
}
