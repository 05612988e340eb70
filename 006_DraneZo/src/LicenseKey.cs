/// <summary>
/// Value type whose constructor joins the decimal text of three longs into one string. Equals and
/// Transform pass their arguments in an object array to the ResourceHost invoker, together with its
/// stream and a key string. Equals copies args[0] back into this inside finally, so changes made to
/// the boxed copy carry over even if the call throws.
/// </summary>
internal struct LicenseKey
{
    private string value;

    private LicenseKey(long first = 791978294487413541L, long second = 1926967048085180980L, long third = 4002483019205404434L)
    {
        value = first.ToString() + second.ToString() + third.ToString();
    }

    public override bool Equals(object obj)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = obj;
        Invoker invoker = ResourceHost.GetInvoker();
        System.IO.Stream stream = ResourceHost.GetStream();
        try
        {
            return (bool)invoker.Invoke(stream, "VN$RoMi*?*", args);
        }
        finally
        {
            this = (LicenseKey)args[0];
        }
    }

    private static LicenseKey Transform(LicenseKey first, int count, LicenseKey second, string text, LicenseKey third, bool flag)
    {
        object[] args = new object[6];
        args[0] = first;
        args[1] = count;
        args[2] = second;
        args[3] = text;
        args[4] = third;
        args[5] = flag;
        return (LicenseKey)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "HB!oCMi*?+", args);
    }
}
