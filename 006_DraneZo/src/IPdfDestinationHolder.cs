/// <summary>
/// Extends IPdfCanvasElement with get and set access for a dxg destination and a named destination,
/// a list of ContextPainter annotations, and a LinkedList chain of dxg values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Limited)]
internal interface IPdfDestinationHolder : IPdfCanvasElement
{
    dxg GetDestination();
    void SetDestination2(dxg destination);
    dxg GetNamedDestination();
    void SetNamedDestination(dxg destination);
    System.Collections.Generic.List<ContextPainter> GetAnnotationList();
    System.Collections.Generic.LinkedList<dxg> GetDestinationChain();
    /// <summary>
    /// Checks for a destination by string name.
    /// </summary>
    bool HasDestination(string name);
}
