/// <summary>
/// Converts colors between packed 32-bit ints and four-float vectors, either directly or through
/// the sRGB transfer curves. Decoding a byte to linear light is a lookup in a 256-entry table.
/// Encoding uses a 100000-entry table of x^(1/2.4). The static constructor fills both tables once.
/// The low byte goes to W and is only ever scaled linearly, while the three upper bytes pass
/// through the curves.
/// </summary>
internal static class ColorConverter4 {
    private static float[] gammaTable;

    private static readonly float[] linearTable;

    static ColorConverter4() {
        linearTable = new float[256];
        gammaTable = new float[100000];
        int index;
        for (index = 0; index < gammaTable.Length; index++) {
            // Entry i holds (i/100000)^(1/2.4), so ApplyGamma covers [0,1) in steps of 0.00001.
            gammaTable[index] = (float)System.Math.Pow((double)(index / 100000f), 0.4166666567325592);
        }
        // This step is 1/255, so entry v is the linear value for sRGB byte v; for example, v = 255
        // gives 1.0.
        float step = 0.003921569f;
        for (int value = 0; value < 256; value++) {
            linearTable[value] = SrgbToLinear(value * step);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static float SrgbToLinear(float value) {
        // Below 0.04045 the value is divided by 12.92, and above it the sRGB power curve with
        // exponent 2.4 is applied.
        if (value <= 0.04045) {
            return value * 0.07739938f;
        }
        return (float)System.Math.Pow((double)((value + 0.055f) / 1.055f), 2.4000000953674316);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static float ApplyGamma(float value) {
        // A value of exactly 1 would index position 100000, one past the end, so it is handled
        // here. Callers must clamp to [0,1] first, as PackSrgbArgb does.
        if (value == 1f) {
            return 1f;
        }
        return gammaTable[(int)(value * 100000f)];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static System.Numerics.Vector4 UnpackArgb(int color) {
        // Bits 24 to 31 go to X and bits 0 to 7 go to W. The arithmetic shift keeps sign bits, but
        // the & 255 mask removes them.
        return new System.Numerics.Vector4((color >> 24 & 255) / 255f, (color >> 16 & 255) / 255f, (color >> 8 & 255) / 255f, (color & 255) / 255f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static System.Numerics.Vector4 UnpackLinearArgb(int color) {
        return new System.Numerics.Vector4(linearTable[color >> 24 & 255], linearTable[color >> 16 & 255], linearTable[color >> 8 & 255], (color & 255) / 255f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static int PackArgb(System.Numerics.Vector4 color) {
        // Channels are scaled to 0 to 255 and clamped, and the byte cast truncates, so 0.999
        // becomes 254.
        color = System.Numerics.Vector4.Clamp(color * 255f, System.Numerics.Vector4.Zero, new System.Numerics.Vector4(255f));
        return (byte)color.X << 24 | (byte)color.Y << 16 | (byte)color.Z << 8 | (byte)color.W;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static int PackSrgbArgb(System.Numerics.Vector4 color) {
        color = System.Numerics.Vector4.Clamp(color, System.Numerics.Vector4.Zero, System.Numerics.Vector4.One);
        float x = color.X;
        float y = color.Y;
        float z = color.Z;
        byte w = (byte)(color.W * 255f);
        // Values at or below 0.0031308 use the linear segment; above that the result is
        // 1.055·x^(1/2.4) − 0.055. For example, 0.5 gives about 0.735, which is stored as 187.
        byte first = (byte)((x <= 0.0031308f ? 12.92f * x : 1.055f * ApplyGamma(x) - 0.055f) * 255f);
        byte second = (byte)((y <= 0.0031308f ? 12.92f * y : 1.055f * ApplyGamma(y) - 0.055f) * 255f);
        byte third = (byte)((z <= 0.0031308f ? 12.92f * z : 1.055f * ApplyGamma(z) - 0.055f) * 255f);
        return first << 24 | second << 16 | third << 8 | w;
    }
}
