/// <summary>
/// Parses an integer from the characters between the first two and the last one, so "ab40c" gives
/// 40, and returns 0 rather than that value. Execute sets the graphics state's scale from
/// LayoutMath.ComputeRatioScale with the value and the device resolution cut to an int, but only
/// for values from 0 to 32767.
/// </summary>
internal sealed class ClampedValueOperand : ValueBase3
{
    private int value;

    public override string GetOperatorName() => "MC" + 6;

    public int GetValue() => this.value;

    public void SetValue(int value) => this.value = value;

    public override int ParseValue(string argValue)
    {
        this.value = int.Parse(argValue.Substring(1 + 1, argValue.Length - 1 - (1 + 1)));
        return 0;
    }

    public override void Execute(RenderContext2 argActivationSurface)
    {
        if ((double)this.value >= 0.0 && (double)this.value <= 32767.0)
            argActivationSurface.GetGraphicsState().SetScale(LayoutMath.ComputeRatioScale((float)this.value, (int)argActivationSurface.GetDevice().GetResolution()));
    }

    public override string ToString()
    {
        return ValueBase3.Prefix + ("MC" + 6 + ":#").Replace("#", this.value.ToString());
    }
}
