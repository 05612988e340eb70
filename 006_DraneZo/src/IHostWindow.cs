using System.Runtime.InteropServices;

using DraneZo;



using DraneZo.Text;





using DraneZo.LogicalStructure;

/// <summary>
/// Exposes the document to scripts under the binding name document.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Scriptable, ElementType(ElementKind.Dom)]
internal interface IHostWindow
{
    [BindingName("document")] jey Document3 {
        get;
    }
}
