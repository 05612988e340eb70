/*
 * Copies the value read from the state's source back into the state, always reporting success.
 */
using System;

[Serializable]
internal sealed class StateApplier : StateOperation
{
    public override string GetLabel() {
        return ResourceStrings.GetString(9406648);
    }

    public override bool Apply(ProcessingState state) {
        state.SetValue(state.GetSource().GetValue());
        return true;
    }
}
