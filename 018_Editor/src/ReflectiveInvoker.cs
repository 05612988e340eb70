/*
 * Forwards calls to members reached through the cache from ResourceProvider. Each method passes
 * the resource stream, a fixed key string and an argument array that starts with this instance.
 * IsLicensed compares the fallback resource with ProxyResource.Available.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class ReflectiveInvoker
{
  public ReflectiveInvoker()
  {
  }

  public bool IsLicensed()
  {
    return RuntimeProxy.GetFallbackResource() == ProxyResource.Available;
  }

  public void InvokeByName(string name, string[] args)
  {
    object[] arguments = new object[] { this, name, args };
    // The calling assembly is captured here, so it is the caller of InvokeByName that is passed
    // along as context.
    object[] context = new object[] { Assembly.GetCallingAssembly() };
    ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "V51#dU%G*M", arguments, (Type[]) null, (Type[]) null, context);
  }

  public void InvokeWithStream(Stream stream, string[] args)
  {
    object[] arguments = new object[] { this, stream, args };
    ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "", arguments);
  }

  public static int GetStatus()
  {
    return (int) ResourceProvider.GetCache().InvokeFunction(ResourceProvider.GetResourceStream(), "V51#dU\"Q1O", (object[]) null);
  }
}
