/*
 * A command whose processing resets the evaluation stack through Reset3 and always reports
 * success.
 */
#pragma warning disable 1591
[System.Serializable]
internal sealed class FlagProcessor : Command2
{
    public override string GetDescription()
    {
        return StringTable5.Lookup(-845022476);
    }

    public override bool TryProcess(EvalStack a)
    {
        a.Reset3();
        return true;
    }

}
#pragma warning restore 1591
