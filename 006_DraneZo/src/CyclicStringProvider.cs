/// <summary>
/// Returns one entry of the source's list, chosen by a wrapping index, with the source label
/// appended when suffix is true and prepended otherwise.
/// </summary>
internal sealed class CyclicStringProvider : RenderBase2 {
    private int _count;
    public CyclicStringProvider(ParameterDefinition definition) : base(definition) {
        // The count is read once here and later calls use it, not the list's current length.
        _count = GetSource().GetEntries().Count;
    }
    public override string GetMessage(int index, bool suffix) {
        if (_count == 0) {
            return string.Empty;
        }
        // The index wraps and then moves back one: with 3 entries, index 1 gives entry 0, 3 gives
        // 3 % 3 = 0 and so the last entry (2), and 5 gives entry 1.
        index %= _count;
        if (index == 0) {
            index = _count - 1;
        } else {
            index--;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(GetSource().GetEntries()[index]);
        if (!string.IsNullOrEmpty(GetSource().GetLabel())) {
            if (suffix) {
                builder.Append(GetSource().GetLabel());
            } else {
                builder.Insert(0, GetSource().GetLabel());
            }
        }
        return builder.ToString();
    }
}
