/// <summary>
/// Callback that receives a dictionary row and its int index.
/// </summary>
internal delegate void RowVisitor(IDictionaryNode row, int index);
