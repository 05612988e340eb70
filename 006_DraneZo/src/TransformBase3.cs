/// <summary>
/// Abstract base whose subclasses supply a System.Drawing matrix.
/// </summary>
internal abstract class TransformBase3 { internal abstract System.Drawing.Drawing2D.Matrix GetMatrix(); }
