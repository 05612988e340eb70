/// <summary>
/// Holds a private float extent and a private item list, neither set here.
/// </summary>
internal sealed class LayoutBlock { private float extent; private System.Collections.Generic.List<fpa> items; }
