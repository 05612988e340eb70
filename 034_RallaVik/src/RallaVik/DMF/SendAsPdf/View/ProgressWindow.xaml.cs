namespace RallaVik.DMF.SendAsPdf.View
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow
    {
        public ProgressWindow()
        {
            // Loads the XAML; ProgressLabel and Progress stay null until this runs.
            InitializeComponent();
        }
    }
}
