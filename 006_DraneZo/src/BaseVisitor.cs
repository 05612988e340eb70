/*
 * Wraps a TextWriter and forwards character output and the Encoding to it, while offering empty
 * virtual hooks for style sheets, rule lists, each rule kind, declarations, value lists, colors
 * and named items, each called with a ProcessingScope. Subclasses override only the hooks they
 * need and write their output through this writer. Whoever drives the traversal decides when each
 * hook runs.
 */
using System.Text;
using System.IO;

abstract class BaseVisitor : TextWriter, TextWriterBase
{
    /// <summary>
    /// Receives every character written through this class; the constructor accepts null, and a
    /// null writer fails only when Write or Encoding is used.
    /// </summary>
    readonly TextWriter writer;
    
    protected BaseVisitor(TextWriter writer)
    {
        this.writer = writer;
    }
    
    /// <summary>
    /// Each hook does nothing by default, so an event a subclass doesn't override is ignored
    /// without error.
    /// </summary>
    public virtual void ForwardPaintState(StyleSheet sheet, ProcessingScope scope)
    {
    }
    public virtual void ForwardPaintStateReverse(StyleSheet sheet, ProcessingScope scope)
    {
    }
    /// <summary>
    /// The index names a rule's position in the list, letting an override read the rule itself or
    /// its neighbours.
    /// </summary>
    public virtual void ForwardIndexedFirst(ICssRuleList rules, int index, ProcessingScope scope)
    {
    }
    public virtual void ForwardIndexedSecond(ICssRuleList rules, int index, ProcessingScope scope)
    {
    }
    public virtual void ForwardCharsetRule(ICssCharsetRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardShapeB(ICssCounterStyleRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardLayerA(ItemRecord item, ProcessingScope scope)
    {
    }
    public virtual void ForwardLayerB(ItemRecord item, ProcessingScope scope)
    {
    }
    public virtual void ForwardBrushA(ICssImportRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardPenA(ICssKeyframesRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardPenB(ICssKeyframesRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardTextA(ICssKeyframeRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardTextB(ICssKeyframeRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardImageA(ICssMediaRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardImageB(ICssMediaRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardPathA(ICssMarginRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardPathB(ICssMarginRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardGroupA(ICssPageRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardGroupB(ICssPageRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardClipA(ICssStyleRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardClipB(ICssStyleRule rule, ProcessingScope scope)
    {
    }
    public virtual void ForwardMaskA(MaskNode mask, ProcessingScope scope)
    {
    }
    public virtual void ForwardTextRunA(ICssStyleDeclaration declaration, int index, ProcessingScope scope)
    {
    }
    /// <summary>
    /// Receives a range of the declaration, from start to end, rather than a single position.
    /// </summary>
    public virtual void ForwardTextRunB(ICssStyleDeclaration declaration, int start, int end, ProcessingScope scope)
    {
    }
    public virtual void ForwardTextRunC(ICssStyleDeclaration declaration, int index, ProcessingScope scope)
    {
    }
    public virtual void ForwardTextRunNamed(ICssStyleDeclaration declaration, int index, ProcessingScope scope, string name)
    {
    }
    public virtual void ForwardTextRunFlagged(ICssStyleDeclaration declaration, int index, ProcessingScope scope, string name, bool flag)
    {
    }
    public virtual void ForwardRunA(CssValueList values, int index, ProcessingScope scope)
    {
    }
    public virtual void ForwardRunB(CssValueList values, int index, ProcessingScope scope)
    {
    }
    public virtual void ForwardStrokeA(StrokeNode stroke, ProcessingScope scope)
    {
    }
    public virtual void ForwardFillA(CssColorValue color, ProcessingScope scope)
    {
    }
    public virtual void ForwardEffectA(RawCssValue value, ProcessingScope scope)
    {
    }
    public virtual void ForwardEffectB(ColorParser parser, ProcessingScope scope)
    {
    }
    public virtual void ForwardNamedItem(string name, ProcessingScope scope)
    {
    }
    
    /// <summary>
    /// TextWriter's other Write overloads, for strings and formatted text, end up calling
    /// Write(char) unless overridden, so all of them reach the wrapped writer one character at a
    /// time.
    /// </summary>
    public override void Write(char value)
    {
        writer.Write(value);
    }
    
    /// <summary>
    /// Reports the wrapped writer's encoding, so callers see the encoding the text actually ends up
    /// in.
    /// </summary>
    public override Encoding Encoding
    {
        get
        {
            return writer.Encoding;
        }
    }
    
}
