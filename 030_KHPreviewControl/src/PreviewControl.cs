/*
 * Adds a static method with no observable effect to a partial WPF user control.
 */
using System;

namespace KHPreviewControl
{
    public partial class PreviewControl : System.Windows.Controls.UserControl, IDisposable, System.Windows.Markup.IComponentConnector
    {
        public static void DummySub()
        {
            int e = 0;
        }
    }
}
