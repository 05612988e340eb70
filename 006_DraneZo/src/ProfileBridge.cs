/*
 * Profile operations run through entries supplied by ResourceLoader7. Every method fetches an
 * invoker and a stream from it and passes a fixed string key plus an argument array, so the actual
 * work lives behind those keys.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ProfileBridge
{
    public void SaveProfileFile(string sourcePath, string targetPath)
    {
        // This bridge goes first in the array, followed by the two paths in call order.
        object[] parameters = new object[] { this, sourcePath, targetPath };
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        Stream stream = ResourceLoader7.GetStream();
        invoker.Run(stream, "^i*t'Ci+'T", parameters);
    }

    /// <summary>
    /// These static reads pass no arguments and unbox the returned object directly, so a result of
    /// another type throws InvalidCastException.
    /// </summary>
    public static decimal ReadDecimalSetting()
    {
        return (decimal)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetStream(), "Rr<%WCi+'S", null);
    }

    public static decimal ReadDecimalLimit()
    {
        return (decimal)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetStream(), "?>jRoCi+'R", null);
    }

    public static bool ReadFlag()
    {
        return (bool)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetStream(), "HuEb8Ci+'Q", null);
    }

    internal DisplayOptions LoadProfileInfo()
    {
        object[] parameters = new object[] { this };
        return (DisplayOptions)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetStream(), "MJm6FCi+'Q", parameters);
    }
}
