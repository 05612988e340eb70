/// <summary>
/// Holds an 8-byte tagged record whose four 16-bit slots each start at 1. ApplyAxis copies an
/// axis's crossing point, tick label spacing and tick mark spacing into bytes 0–5 and sets flag
/// bits in byte 6.
/// </summary>
internal sealed class AxisRecord2 : TaggedBlock {
    internal AxisRecord2() {
        SetTag((short)4128);
        SetSize((short)8);
        Data = new byte[8];
        Data[0] = 1;
        Data[2] = 1;
        Data[4] = 1;
        Data[6] = 1;
    }
    internal void ClearFlags(int i) {
        Data[6] = 0;
    }
    internal void ApplyAxis(Aspose.Cells.Charts.Axis axis) {
        if (axis.CrossType == Aspose.Cells.Charts.CrossType.Maximum) {
            // A maximum crossing sets bit 1 of the flags byte. A custom crossing writes CrossAt
            // into bytes 0–1 instead, unless the axis is a time scale.
            Data[6] |= 2;
        } else if (axis.CrossType == Aspose.Cells.Charts.CrossType.Custom && axis.CategoryType != Aspose.Cells.Charts.CategoryType.TimeScale) {
            System.Array.Copy(System.BitConverter.GetBytes((ushort)axis.CrossAt), Data, 2);
        }
        System.Array.Copy(System.BitConverter.GetBytes((ushort)axis.TickLabelSpacing), 0, Data, 2, 2);
        System.Array.Copy(System.BitConverter.GetBytes((ushort)axis.TickMarkSpacing), 0, Data, 4, 2);
        if (axis.IsPlotOrderReversed) {
            Data[6] |= 4;
        }
        if (!axis.AxisBetweenCategories) {
            // Byte 6 starts at 1 from the constructor, so bit 0 stays set unless the axis is not
            // between categories.
            Data[6] &= (byte)254;
        }
    }
}
