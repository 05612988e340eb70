/*
 * Stores the title, layout, visibility and enabled state for a view, all exposed through plain
 * get/set pairs.
 */
using System.Runtime;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


internal sealed class ViewState : ViewModelBase
{
    private string title;
    
    private LayoutInfo layout;
    
    private bool visible;
    
    private bool enabled;
    
    /// <summary>
    /// The layout comes from the descriptor that is also passed to the base constructor. The title
    /// starts as an empty string rather than null, and visible and enabled start as false.
    /// </summary>
    public ViewState(IValueDescriptor a) : 
            base(a)
    {
        SetLayout(a.GetDescriptor());
        // Callers of GetTitle can rely on a non-null value only until SetTitle is given null,
        // since the setter stores any value unchecked.
        SetTitle(string.Empty);
    }
    
    internal string GetTitle()
    {
        return title;
    }
    
    internal void SetTitle(string a)
    {
        title = a;
    }
    
    internal LayoutInfo GetLayout()
    {
        return layout;
    }
    
    internal void SetLayout(LayoutInfo a)
    {
        layout = a;
    }
    
    internal bool GetVisible()
    {
        return visible;
    }
    
    internal void SetVisible(bool a)
    {
        visible = a;
    }
    
    internal bool GetEnabled()
    {
        return enabled;
    }
    
    internal void SetEnabled(bool a)
    {
        enabled = a;
    }
}
