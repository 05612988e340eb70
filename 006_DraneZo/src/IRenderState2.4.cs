/// <summary>
/// Cloneable, disposable graphics state with paired getters and setters for line width, miter
/// limit, flatness, dash pattern and phase, text rendering mode, character and word spacing, and a
/// tag.
/// </summary>
internal interface IRenderState2:IClonableResource,IEventSource2,System.ICloneable,System.IDisposable{
double GetLineWidth();void SetLineWidth(double value);
double GetMiterLimit();void SetMiterLimit(double value);
double GetFlatness();void SetFlatness(double value);
IDocumentNode GetDashPattern();void SetDashPattern(IDocumentNode value);
double GetDashPhase();void SetDashPhase(double value);
DraneZo.Text.TextRenderingMode GetRenderingMode();void SetRenderingMode(DraneZo.Text.TextRenderingMode value);
double GetCharacterSpacing();void SetCharacterSpacing(double value);
double GetWordSpacing();void SetWordSpacing(double value);
/// <summary>
/// Fill and stroke colors have getters only and return IMatrix; CopyFrom also takes and returns
/// IMatrix.
/// </summary>
IMatrix GetFillColor();
IMatrix GetStrokeColor();
object GetTag();void SetTag(object tag);
IMatrix CopyFrom(IMatrix source);}
