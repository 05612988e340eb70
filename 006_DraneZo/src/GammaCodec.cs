/// <summary>
/// Converts between packed 32-bit colors and Vector4 channels. The top byte goes to X and the low
/// byte to W. sRGB decoding uses a 256-entry table, and encoding uses a 100000-entry table of the
/// 1/2.4 power. The static constructor fills both tables before any method runs.
/// </summary>
internal static class GammaCodec
{
    static GammaCodec()
    {
        linearTable = new float[256];
        gammaTable = new float[100000];
        for (int a = 0; a < gammaTable.Length; a++)
        {
            // Entry n holds (n/100000)^(1/2.4), the power curve of the sRGB encoding.
            gammaTable[a] = (float)System.Math.Pow((double)((float)a / 100000f), 0.4166666567325592);
        }
        float b = 0.003921569f;
        for (int c = 0; c < 256; c++)
        {
            // The multiplier is 1/255, so entry c is the linear value of byte c; for example,
            // entry 255 is 1.
            linearTable[c] = SrgbToLinear((float)c * b);
        }
    }

    private static float SrgbToLinear(float a)
    {
        // This is the linear part of the sRGB curve; the factor is 1/12.92.
        if (a <= 0.04045)
        {
            return a * 0.07739938f;
        }
        float result = (float)System.Math.Pow((double)((a + 0.055f) / 1.055f), 2.4000000953674316);
        return result;
    }

    private static float ApplyInverseGamma(float a)
    {
        // An input of exactly 1 would index one past the table, so it returns early. Inputs must
        // lie in [0,1]; for example, 0.5 gives index 50000.
        if (a == 1f)
        {
            return 1f;
        }
        float result = gammaTable[(int)(a * 100000f)];
        return result;
    }

    public static Vector4 FromArgb(int a)
    {
        Vector4 result = new Vector4(((float)(a >> 24 & 255) / 255f), ((float)(a >> 16 & 255) / 255f), ((float)(a >> 8 & 255) / 255f), ((float)(a & 255) / 255f));
        return result;
    }

    public static Vector4 FromArgbLinear(int a)
    {
        // Only the first three bytes are linearized; the low byte is scaled by 1/255 as is.
        Vector4 result = new Vector4(linearTable[a >> 24 & 255], linearTable[a >> 16 & 255], linearTable[a >> 8 & 255], (float)(a & 255) / 255f);
        return result;
    }

    public static int ToArgb(Vector4 a)
    {
        // Each channel is scaled to 0 to 255 and clamped, and the byte casts then truncate; for
        // example, 0.5 becomes 127.5 and then 127.
        a = Vector4.Clamp(a * 255f, Vector4.Zero(), new Vector4(255f));
        return (byte)a.X << 24 | (byte)a.Y << 16 | (byte)a.Z << 8 | (byte)a.W;
    }

    public static int ToSrgbArgb(Vector4 a)
    {
        a = Vector4.Clamp(a, Vector4.Zero(), Vector4.One());
        float x = a.X;
        float y = a.Y;
        float z = a.Z;
        // The fourth channel is scaled without gamma encoding.
        byte w = (byte)(a.W * 255f);
        // For x=0.5: 1.055*0.5^(1/2.4)-0.055 is about 0.7354, times 255 is 187.5, so the byte is
        // 187.
        byte first = (byte)((x <= 0.0031308f ? 12.92f * x : 1.055f * ApplyInverseGamma(x) - 0.055f) * 255f);
        byte second = (byte)((y <= 0.0031308f ? 12.92f * y : 1.055f * ApplyInverseGamma(y) - 0.055f) * 255f);
        byte third = (byte)((z <= 0.0031308f ? 12.92f * z : 1.055f * ApplyInverseGamma(z) - 0.055f) * 255f);
        // A top byte of 128 or more makes the packed int negative.
        return first << 24 | second << 16 | third << 8 | w;
    }

    private static float[] gammaTable;

    private static readonly float[] linearTable;
}
