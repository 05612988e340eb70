/// <summary>
/// Stores an integer parsed from the characters between the first two and the last one, so "ab12c"
/// yields 12; it starts at -1. Execute acts only when it is 8, passing GetData() and the surface
/// state to LutCodec.ReadPair. ToString writes the prefix, the name and the index.
/// </summary>
internal sealed class IndexOperand : ValueBase3
{
    private int index = -1;

    public override string GetOperatorName() => "MC" + 5;

    public int GetIndex() => this.index;

    public void SetIndex(int value) => this.index = value;

    public override int ParseIndex(string argValue)
    {
        this.index = int.Parse(argValue.Substring(1 + 1, argValue.Length - 1 - (1 + 1)));
        return this.index;
    }

    public override void Execute(RenderContext2 argActivationSurface)
    {
        if (this.index != 8)
            return;
        LutCodec.ReadPair(this.GetData(), argActivationSurface.GetState());
    }

    public override string ToString()
    {
        return ValueBase3.Prefix + ("MC" + 5 + ":#").Replace("#", this.index.ToString());
    }
}
