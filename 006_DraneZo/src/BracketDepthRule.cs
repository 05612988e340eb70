/// <summary>
/// Formats a bracketed block. EnterBlock at depth zero writes a string, preceded by a second one
/// unless compact, then pushes a BracketScope; at other depths it only raises the depth. ExitBlock
/// mirrors this and pops the scope at depth zero, and each call pushes or pops one Bracket state,
/// so the two must stay paired.
/// </summary>
internal sealed class BracketDepthRule : FormattingRule {
    public override bool EnterBlock(DomElement element, FormatterState state) {
        if (state.GetDepth() == 0) {
            if (!state.IsCompact()) {
                state.GetOutput().Append(state, StringTable3.GetString(-1479894145));
            }
            state.GetOutput().Append(state, StringTable3.GetString(-1479736728));
            state.GetOutput().PushScope(new BracketScope());
        } else {
            int depth = state.GetDepth();
            state.SetDepth(depth + 1);
        }
        state.PushState(StateKind.Bracket);
        return false;
    }
    public override bool ExitBlock(DomElement element, FormatterState state) {
        // The leading string is still written in compact mode when the output has pending text.
        if (!state.IsCompact() || state.GetOutput().HasPendingText()) {
            state.GetOutput().Append(state, StringTable3.GetString(-1479894145));
        }
        if (state.GetDepth() == 0) {
            state.GetOutput().PopScope();
        }
        state.GetOutput().Append(state, StringTable3.GetString(-1479736728));
        // Depth zero is left unchanged here, matching EnterBlock, which never increments from
        // zero.
        if (state.GetDepth() != 0) {
            int depth = state.GetDepth();
            state.SetDepth(depth - 1);
        }
        state.PopState();
        return false;
    }
    public override SpacingMode GetSpacingMode(FormatterState state) {
        // Both spacing queries ignore their arguments and return Preserve.
        return SpacingMode.Preserve;
    }
    public override SpacingMode CanMerge(FormatterState first, FormatterState second) {
        return SpacingMode.Preserve;
    }
}
