#pragma warning disable 1591

namespace LorroRix {
    
    
    /// <summary>
    /// Application
    /// </summary>
    internal class Application : System.Windows.Application {

        internal Microsoft.VisualBasic.ApplicationServices.AssemblyInfo Info {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                return new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(global::System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
    }
}
