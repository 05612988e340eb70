using System.Collections.Generic;
using System.Text;

/// <summary>
/// The class to handle setting the character spacing.
/// </summary>
internal sealed partial class CharacterSpacingOperator : OperatorBase
{
    private double _value;

    #region Constructors and Destructors
    /// <summary>
    /// Create a new instance of the operator with the given character spacing.
    /// </summary>
    /// <param name="double_space_character">
    /// The character spacing to set.
    /// </param>
    public CharacterSpacingOperator(double double_space_character)
        : this()
    {
        this.SetValue(double_space_character);
    }
    #endregion

    #region Properties

    /// <summary> The character spacing that this operator sets.
    /// </summary>
    public double Value() => this._value;

    private void SetValue(double value)
    {
        this._value = value;
    }
    #endregion

    #region Overrides
    public override void SetOperators(IList<PdfValue> parameters)
    {
        // Exactly one operand is needed; with any other count the value is left unchanged and the
        // operator is marked disabled.
        if (parameters.Count == 1)
        {
            PdfValue parameter = parameters[0];
            // Only the operand's double value is kept.
            this.SetValue(parameter.GetDouble());
            return;
        }

        // No exception is thrown, so callers must check enabled to find malformed operators.
        this.enabled = false;
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        WriteReal(writer, this.Value());
    }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        ITextState textState = renderer.GetCanvas().GetTextState();
        // Sets the spacing on the canvas's current text state, so it holds for text drawn after
        // this operator.
        textState.SetCharacterSpacing(this.Value());
    }

    public override DraneZo.Operator GetOperator(int programPointer) => new DraneZo.Operators.SetCharacterSpacing(programPointer, this);

    public override void AppendTo(StringBuilder stringBuilder)
    {
        // Operand comes before the name, separated by a space, as postfix content-stream syntax
        // requires; for example, 0.5 gives "0.5 " followed by the name.
        stringBuilder.Append(OperatorBase.FormatReal(this.Value())).Append(' ');
        stringBuilder.Append(this.GetName());
    }
    #endregion
}
