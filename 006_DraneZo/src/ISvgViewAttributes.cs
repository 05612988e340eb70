/*
 * Script mixin that exposes zoomAndPan as a settable ushort.
 */
#region Types

[System.Runtime.InteropServices.ComVisible(true), ComVisible, Scriptable, ElementType(ElementKind.Mixin)]
internal interface ISvgViewAttributes
{
    [BindingName("zoomAndPan")] ushort ZoomAndPan{get; set; }
}
#endregion
