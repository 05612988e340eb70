/*
 * Operator whose Process resets the binding table's list and always returns true.
 */
using System;

[Serializable]
internal sealed class ToggleAction : ProviderRegistry4
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580236035);
    }
    public override bool Process(ExecutionContext state)
    {
        state.GetBindingTable().ResetList();
        return true;
    }
}
