internal sealed class ModeSetting3 : NumberFormatterBase
{
    private ClipMode mode;

    public ModeSetting3()
    {
        Initialize();
    }

    private void Initialize()
    {
        mode = default(ClipMode);
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196291);
    }

    public ClipMode GetMode()
    {
        return mode;
    }

    public void SetMode(ClipMode a)
    {
        mode = a;
    }

    /// <summary>
    /// Takes the third character as one digit: "ab3" sets mode 3. Shorter input leaves the mode
    /// unchanged, and a non-digit throws FormatException. Always returns 0.
    /// </summary>
    public override int Parse(string a)
    {
        if (a.Length > 2)
        {
            char c = a[2];
            int num = int.Parse(c.ToString());
            mode = (ClipMode)num;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 a)
    {
        a.GetGraphicsState().DrawImage(true, mode);
    }

    /// <summary>
    /// Output is the key, the numeric mode, and a fixed suffix.
    /// </summary>
    public override string ToString()
    {
        ClipMode clipMode = mode;
        return StringDecoder2.GetString(1581196291) + (int)clipMode + StringDecoder2.GetString(1580697006);
    }
}
