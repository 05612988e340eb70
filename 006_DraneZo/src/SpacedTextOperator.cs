/*
 * A text-showing operator with character spacing, word spacing and a text operand. It reads these
 * from exactly three parsed operands and writes them back in the same order. On execution it
 * shifts by ascent, sets both spacings on the canvas text state, then renders the text. Its text
 * form ends with a double-quote operator.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;
using System.Text;

#nullable disable

internal sealed class SpacedTextOperator : TextRendererBase, IChainable
{
  private double characterSpacing;
  private double wordSpacing;
  private SignatureKey text;

  public SpacedTextOperator(double characterSpacing, double wordSpacing, SignatureKey text)
    : base(StringResources.StringResource60)
  {
    this.SetCharacterSpacing(characterSpacing);
    this.SetWordSpacing(wordSpacing);
    this.SetValue(text);
  }

  public double GetCharacterSpacing() => this.characterSpacing;

  private void SetCharacterSpacing(double A_0) => this.characterSpacing = A_0;

  public double GetWordSpacing() => this.wordSpacing;

  private void SetWordSpacing(double A_0) => this.wordSpacing = A_0;

  public SignatureKey GetValue() => this.text;

  private void SetValue(SignatureKey A_0) => this.text = A_0;

  /// <summary>
  /// Keeps both spacings and swaps in only the new text.
  /// </summary>
  public IChainable Chain(SignatureKey A_1) => new SpacedTextOperator(this.GetCharacterSpacing(), this.GetWordSpacing(), A_1);

  public override void SetOperators(IList<PdfValue> A_1)
  {
    // Any other operand count disables the operator and leaves the earlier values as they were.
    if (A_1.Count == 3)
    {
      this.SetCharacterSpacing(A_1[0].GetDouble());
      this.SetWordSpacing(A_1[1].GetDouble());
      this.SetValue(A_1[2].GetReference());
    }
    else
      this.enabled = false;
  }

  protected override void WriteOperands(IByteWriter A_1)
  {
    // Same order that SetOperators reads: character spacing, word spacing, text.
    this.WriteReal(A_1, this.GetCharacterSpacing());
    this.WriteReal(A_1, this.GetWordSpacing());
    this.WriteObject(A_1, this.GetValue());
  }

  protected override void ExecuteCore(PageRenderer2 A_0)
  {
    // Both spacings are set before RenderTextFragment, so the rendered glyphs use them.
    this.ShiftByAscent(A_0);
    A_0.GetCanvas().GetTextState().SetCharacterSpacing(this.GetCharacterSpacing());
    A_0.GetCanvas().GetTextState().SetWordSpacing(this.GetWordSpacing());
    this.RenderTextFragment(A_0, NodeConversion.ToFieldTarget(this.GetValue(), A_0.GetContent()), 0);
  }

  public override Operator GetOperator(int A_1)
  {
    return (Operator) new SetSpacingMoveToNextLineShowText(A_1, this);
  }

  /// <summary>
  /// Spacing 0.5, word spacing 2 and text Hi give "0.5 2 Hi" followed by a space and a double
  /// quote, with the text escaped; Append(double) uses the current culture, so "0.5" may come out
  /// as "0,5".
  /// </summary>
  public override void AppendTo(StringBuilder A_1)
  {
    StringBuilder stringBuilder1 = A_1.Append(this.GetCharacterSpacing());
    stringBuilder1.Append(' ');
    StringBuilder stringBuilder2 = A_1.Append(this.GetWordSpacing());
    stringBuilder2.Append(' ');
    StringBuilder stringBuilder3 = A_1.Append(OperatorBase.EscapeString(this.GetValue().Name));
    stringBuilder3.Append(' ');
    A_1.Append('"');
  }

  public override void RenderElement(PageRenderer2 A_1, IFontHost A_2)
  {
    // Resolves the text against the given font instead of the page content.
    base.RenderElement(A_1, A_2, NodeConversion.ToFieldTarget(this.GetValue(), A_2));
  }
}
