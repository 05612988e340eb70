/// <summary>
/// Describes a brush with fore and back colors, a pattern and a gradient, which resolves elements
/// and paints a node within a scope.
/// </summary>
internal interface IShapeBrush { bool IsSolid(); ModelElement GetForeColor(); void SetForeColor(ModelElement color); ModelScope GetPattern(); IDocumentContext GetGradient(); ModelElement GetBackColor(); ModelElement Resolve(ModelElement element); void Paint(ElementNode node, ModelScope scope, ModelElement[] elements); }
