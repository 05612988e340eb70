/*
 * Holds a boolean flag and forwards each Dispatch call to an invoker from ResourceLoader7, passing
 * this object and the argument together with the loader's resource stream.
 */
using System.IO;
using System.Reflection;

internal sealed class FeatureToggle2
{
    private bool enabled = false;

    public FeatureToggle2()
    {
    }

    public void Dispatch(string line)
    {
        object[] c = new object[] { this, line };

        // Unlike the stream overload, this call also passes the assembly that called Dispatch.
        ResourceLoader7.GetInvoker().InvokeWithCaller(ResourceLoader7.GetResourceStream(), "5%n\\HCi+'1", c, null, null, new object[] { Assembly.GetCallingAssembly() });
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public void Dispatch(Stream stream)
    {
        object[] c = new object[] { this, stream };
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "5\\OnJCi+&X", c);
    }

    public bool GetEnabled()
    {
        bool ret = enabled;
        return ret;
    }
}
