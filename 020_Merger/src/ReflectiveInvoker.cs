/*
 * Each call is forwarded to the shared LicenseInvoker instance against
 * LicenseInvoker.GetTargetType(). The member is named by a string, and this object is passed along
 * with the caller's inputs. IsEnabled instead compares a template from ResourceLoader2 with
 * ResourceDocument.Valid.
 */
using System.IO;
using System.Reflection;

internal sealed class ReflectiveInvoker
{
  public ReflectiveInvoker()
  {
  }

  public bool IsEnabled()
  {
    return ResourceLoader2.GetTemplate() == ResourceDocument.Valid;
  }

  public void Run(string name, string[] values)
  {
    object[] arguments = new object[] { this, name, values };
    // Run also passes the assembly that called it, captured at call time.
    object[] argValues = new object[] { Assembly.GetCallingAssembly() };
    LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetTargetType(), "TqJ0TmA)\\<", arguments, null, null, argValues);
  }

  public void RunFromStream(Stream stream, string[] values)
  {
    object[] arguments = new object[] { this, stream, values };
    LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetTargetType(), "", arguments);
  }

  public static int GetRevision()
  {
    return (int)LicenseInvoker.GetInstance().InvokeWithResult(LicenseInvoker.GetTargetType(), "TqJ0Tn\"e[7", null);
  }
}
