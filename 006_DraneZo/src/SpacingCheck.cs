/// <summary>
/// Filter that, while the holder's flag is set, answers each Check with the next of seven stored
/// flags, stepping the holder's position, and returns false once they run out; while the flag is
/// clear every Check passes. The constructor fills all seven flags with the holder's flag value
/// inside a ScopeGuard scope.
/// </summary>
internal sealed class SpacingCheck : MatchingFilter
{
    private readonly DelegateHolder<int, bool, bool[]> state;

    public SpacingCheck(Evaluator2 evaluator) : base(evaluator)
    {
        state = new DelegateHolder<int, bool, bool[]>(evaluator.GetEntries().Count, false, new bool[7]);
        using (ScopeGuard.Scope.Enter(state))
        {
            for (int i = 0; i < state.GetFlags().Length; i++)
            {
                state.GetFlags()[i] = state.GetFlag();
            }
        }
    }

    public override bool Check(NamedProvider provider)
    {
        if (state.GetFlag())
        {
            if (state.GetPosition() < state.GetFlags().Length)
            {
                bool[] flags = state.GetFlags();
                int position = state.GetPosition();
                state.SetPosition(position + 1);
                return flags[position];
            }

            return false;
        }

        return true;
    }
}
