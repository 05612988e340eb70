/// <summary>
/// Decodes a numeric node's raw bytes into a double when ReadValue runs. It picks
/// NumberReader.ReadAlt or NumberReader.Read, with a width of 32 or 64 bits, from the descriptor's
/// number kind. GetFloatValue then returns the stored result.
/// </summary>
internal sealed class FloatValueNode : ValueBase
{
    private double floatValue;
    public override void ReadValue()
    {
        // A kind other than these four leaves floatValue unchanged, so it stays 0 if nothing
        // matched on any earlier call.
        if(NumberKind.Float32Alt==GetDescriptor().GetNumberKind())
        {
            floatValue=NumberReader.ReadAlt(GetBytes(),32);
            return;
        }
        if(NumberKind.Float64Alt==GetDescriptor().GetNumberKind())
        {
            floatValue=NumberReader.ReadAlt(GetBytes(),64);
            return;
        }
        if(NumberKind.Float32==GetDescriptor().GetNumberKind())
        {
            floatValue=NumberReader.Read(GetBytes(),32);
            return;
        }
        if(NumberKind.Float64==GetDescriptor().GetNumberKind())
        {
            floatValue=NumberReader.Read(GetBytes(),64);
            return;
        }
    }
    public double GetFloatValue()
    {
        return floatValue;
    }
}
