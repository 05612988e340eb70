/*
 * Turns a component transfer function element into an IScaleAdjuster chosen by the element's
 * animated type. Type 1 gives an IdentityScaler, 2 and 3 give a TableInterpolator or a
 * GradientLookupTable over the table values, 4 gives a linear transform from slope and intercept,
 * and 5 gives a power curve from amplitude, exponent and offset. Any other type throws
 * ArgumentOutOfRangeException.
 */
using System;

internal sealed class TransferFunctionFactory {
    internal static IScaleAdjuster CreateFunction(ComponentTransferFunctionElement element) {
        switch (element.Type.AnimVal) {
            default:
                break;
            case 1:
                return new IdentityScaler();
            case 2:
                return new TableInterpolator(ToFloatArray(element.TableValues.AnimVal));
            case 3:
                return new GradientLookupTable(ToFloatArray(element.TableValues.AnimVal));
            case 4:
                return new LinearTransform2(element.Slope.AnimVal, element.Intercept.AnimVal);
            case 5:
                return new PowerCurve(element.Amplitude.AnimVal, element.Exponent.AnimVal, element.Offset.AnimVal);
        }
        throw new System.ArgumentOutOfRangeException(string.Format(StringDecoder2.DecodeString(1579562492), element.Type.AnimVal));
    }

    private static float[] ToFloatArray(SvgNumberList list) {
        // Copies each list item's Value by index, so an empty list gives an empty array.
        float[] values = new float[list.Length];
        for (int i = 0; i < (int)list.Length; i++) {
            values[i] = list.GetItem((ulong)i).Value;
        }
        return values;
    }
}
