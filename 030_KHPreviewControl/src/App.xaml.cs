/*
 * Exposes the running assembly's metadata as a Visual Basic AssemblyInfo object on the WPF
 * application class, building a new one on every read.
 */
using System.Reflection;

namespace KHPreviewControl
{
    internal class Application : System.Windows.Application
    {
        internal Microsoft.VisualBasic.ApplicationServices.AssemblyInfo Info
        {
            get
            {
                return new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(Assembly.GetExecutingAssembly());
            }
        }
    }
}
