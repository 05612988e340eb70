/// <summary>
/// Forwards every call to the invoker from ResourceLoader7.GetInvoker. Each call passes the
/// resource stream, a fixed key string and an argument array; the instance methods put the instance
/// first, followed by both strings. The static getters pass no arguments and cast the returned
/// object to decimal.
/// </summary>
internal sealed class ValueProvider3
{
    public void Report(string first, string second)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = first;
        args[2] = second;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "+E)\"1Ci+'=", args);
    }

    private void Record(string first, string second)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = first;
        args[2] = second;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "YA\\/kCi+'<", args);
    }

    public static decimal GetMaxRate()
    {
        return (decimal)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetResourceStream(), "6>pUSCi+':", null);
    }

    public static decimal GetMinRate()
    {
        return (decimal)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetResourceStream(), "\"`J-kCi+':", null);
    }
}
