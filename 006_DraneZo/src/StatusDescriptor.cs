/// <summary>
/// Reports that it can have children. ToString writes an optional prefix when IsWide is true, then
/// two fixed strings and the operand.
/// </summary>
internal class StatusDescriptor : OperandBase {
    public override bool CanHaveChildren() {
        return true;
    }

    public override string ToString() {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);

        if (IsWide()) {
            stringBuilder.Append(StringDecoder2.GetString(1579547043));
        }

        stringBuilder.Append(StringDecoder2.GetString(1580411663)).Append(StringDecoder2.GetString(1579547063)).Append(GetOperand());

        return stringBuilder.ToString();
    }
}
