/*
 * Registers a function under a fixed name in the scope returned by dulq(); the bound
 * InvokeFunction returns dulr() whatever name, target or arguments it receives.
 */
#pragma warning disable
internal sealed class NamedFunction : ohw
{
    public NamedFunction(string name)
    {
        beez = name;
    }

    public override void RegisterFunction()
    {
        vqu scope = dulq();
        string name = __n346b7ecec67d547fb7094da9();
        // The entry wraps InvokeFunction in an mxn delegate and keeps this object alongside it.
        scope[name] = new itk((kgu)dulq(), __n346b7ecec67d547fb7094da9(), dulq().__n8d7c36271aedd323ff52a2e6().fzuz(), new mxn(InvokeFunction), this);
    }

    protected nly InvokeFunction(string name, nly target, nly[] args)
    {
        return dulr();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string __n346b7ecec67d547fb7094da9()
    {
        return beez;
    }
}
#pragma warning restore
