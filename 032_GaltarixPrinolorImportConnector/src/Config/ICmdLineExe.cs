/*
 * Describes a program to launch: executable name, arguments, and whether administrator rights are
 * needed.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public interface ICmdLineExe
    {
        string GetExecName();
        string GetArgs();
        bool IsAdminRequired();
    }
}
