/// <summary>
/// COM-visible callback that receives a list of items and update arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)3)]
internal delegate void ListUpdateHandler(System.Collections.Generic.IList<pnd> items, yfj args);
