namespace Views
{
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;

public sealed class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
    #region Constructors

    public MainWindow()
    {
        InitializeComponent();
    }

    #endregion

    #region Fields

    private bool contentLoaded;

    #endregion

    #region Methods

    [DebuggerNonUserCode()]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
        if (contentLoaded == true)
        {
            return;
        }
        contentLoaded = true;
        System.Uri resourceLocator = new System.Uri(StringResolver.GetString(97333217), System.UriKind.Relative);

        System.Windows.Application.LoadComponent(this, resourceLocator);
    }

    [DebuggerNonUserCode()]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
        contentLoaded = true;
    }

    #endregion
}
}
