internal sealed class Bootstrapper
{
    private static readonly object syncRoot;
    public static readonly Bootstrapper Instance;
    static Bootstrapper()
    {
        SingletonProvider.Acquire().kjr(SingletonProvider.hse(), "/C)MabK@rB", (object[])null);
    }
    private Bootstrapper()
    {
    }
    private bool initialized;
}
