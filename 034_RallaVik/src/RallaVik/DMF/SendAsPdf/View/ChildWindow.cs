using System.Windows;

namespace RallaVik.DMF.SendAsPdf.View
{
    /// <summary>
    /// A small tool window of the plug-in, owned by and centred on the client's main window.
    /// </summary>
    public class ChildWindow : Window
    {
        public ChildWindow()
        {
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (Application.Current != null && Application.Current.MainWindow != this)
                Owner = Application.Current.MainWindow;
        }
    }
}
