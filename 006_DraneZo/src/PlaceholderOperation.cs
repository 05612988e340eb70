/*
 * Execute reports a FinalizeStep error through DocumentItem.ReportError and returns true.
 */
using System;

[Serializable]
internal sealed class PlaceholderOperation : BaseOperation
{
    public override string GetOperationName()
    {
        return StringTable5.Lookup(-844232251);
    }

    public override bool Execute(EvalStack sender)
    {
        DocumentItem.ReportError(sender, new FinalizeStep());
        return true;
    }
}
