/// <summary>
/// Holds an integer offset and two child holders that live in the base node's second and third
/// slots. Write sends to an OutputWriter a header, then the offset or a fixed token, then any
/// non-zero left and right state, and finally both children with extended prefixes. Dispose passes
/// disposal on to both children, so both slots must be filled before it runs.
/// </summary>
internal sealed class ChildBinding : StateNode {
    private int offset;

    internal int GetOffset() {
        return offset;
    }

    internal void SetOffset(int value) {
        offset = value;
    }

    internal ContextHolder4 GetPrimary() {
        return GetSecondSlot();
    }

    internal void SetPrimary(ContextHolder4 value) {
        SetSecondSlot(value);
    }

    internal ContextHolder4 GetSecondary() {
        return GetThirdSlot();
    }

    internal void SetSecondary(ContextHolder4 value) {
        SetThirdSlot(value);
    }

    internal override void Write(OutputWriter writer, int depth, string prefix) {
        writer.WriteHeader(StringDecoder2.GetString(1579581941));
        // An offset of exactly 1073741824 is written as a fixed token rather than as digits. Any
        // other value, including 0 and negatives, is written as an int.
        bool isUnset = offset == 1073741824;
        if (isUnset) {
            writer.WriteToken(StringDecoder2.GetString(1579581854));
        } else {
            writer.WriteInt(offset);
        }
        // A state and its label token are written only when at least one of its four start and end
        // coordinates is non-zero. A state whose start and end are both at (0,0) is left out
        // completely.
        bool hasLeft = GetLeftState().GetStart().GetX() != 0 || GetLeftState().GetStart().GetY() != 0 || GetLeftState().GetEnd().GetX() != 0 || GetLeftState().GetEnd().GetY() != 0;
        if (hasLeft) {
            writer.WriteToken(StringDecoder2.GetString(1579581870));
            GetLeftState().WriteTo(writer);
        }
        bool hasRight = GetRightState().GetStart().GetX() != 0 || GetRightState().GetStart().GetY() != 0 || GetRightState().GetEnd().GetX() != 0 || GetRightState().GetEnd().GetY() != 0;
        if (hasRight) {
            writer.WriteToken(StringDecoder2.GetString(1579581878));
            GetRightState().WriteTo(writer);
        }
        // Both children are written at the caller's depth, each with the caller's prefix plus its
        // own suffix, and the primary always comes first.
        writer.WriteChild(GetPrimary(), prefix + StringDecoder2.GetString(1580711810), depth);
        writer.WriteChild(GetSecondary(), prefix + StringDecoder2.GetString(1580711127), depth);
    }

    public override void Dispose() {
        GetPrimary().Dispose();
        GetSecondary().Dispose();
    }
}
