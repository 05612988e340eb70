/*
 * Holds two spacing values and a text operand that can be filled from three operands, written back
 * out, rendered or printed. The operand order is fixed: horizontal spacing, vertical spacing, then
 * text. LoadOperands reads that order, the serializer writes it, and AppendTo prints it.
 */
using System.Linq;
using System.Text;
using DraneZo.Text;
using DraneZo.Operators;

/// <summary>
/// Sets the spacing, moves to the start of the next line and shows a text string.
/// </summary>
internal sealed class SpacingNextLineText : OperatorBase, IPathProvider2
{
    private double horizontalSpacing;
    private double verticalSpacing;
    private TextOperand text;

    public SpacingNextLineText(double a, double b, TextOperand c) : base(OperatorCodes.faoy)
    {
        SetHorizontalSpacing(a);
        SetVerticalSpacing(b);
        SetText(c);
    }

    public double GetHorizontalSpacing()
    {
        return horizontalSpacing;
    }

    private void SetHorizontalSpacing(double a)
    {
        this.horizontalSpacing = a;
    }

    public double GetVerticalSpacing()
    {
        return verticalSpacing;
    }

    private void SetVerticalSpacing(double a)
    {
        this.verticalSpacing = a;
    }

    public TextOperand __n81d8105b693622eeddac9f3b()
    {
        return text;
    }

    private void SetText(TextOperand a)
    {
        this.text = a;
    }

    public override void LoadOperands(params Operand[] a)
    {
        // Any count other than three leaves all three fields unchanged and clears evgx instead of
        // throwing.
        if (a.Length == 3)
        {
            SetHorizontalSpacing(a[0].ambt());
            SetVerticalSpacing(a[1].ambt());
            SetText(a[2].ambv());
            return;
        }

        evgx = false;
    }

    protected override void __n38fefffc55fecffc978f3022(IByteWriter a)
    {
        // The write order mirrors LoadOperands, so output read back by LoadOperands restores the
        // same fields.
        evha(a, new Operand(GetHorizontalSpacing()));
        evha(a, new Operand(GetVerticalSpacing()));
        evha(a, new Operand(__n81d8105b693622eeddac9f3b()));
    }

    protected override void RenderTo(RenderContext a)
    {
        // auie runs before the spacing values are stored on a.afde()'s state object, and the text
        // is shown only after both are set.
        auie(a);
        a.afde().__nc5c719b8e2d2b0341a521cd8().__n3552296e3745b3df71465608(GetHorizontalSpacing());
        a.afde().__nc5c719b8e2d2b0341a521cd8().__nb5d80a254fd0ce5de06f88c2(GetVerticalSpacing());
        // The text operand is first converted by OperandFactory.dayt using a.afdh(), then passed
        // to auii with 0 as the last argument.
        auii(a, OperandFactory.dayt(__n81d8105b693622eeddac9f3b(), a.afdh()), 0);
    }

    public override DraneZo.Operator CreateOperator(int a)
    {
        // The returned operator holds a reference to this instance together with the given
        // integer.
        return new DraneZo.Operators.SetSpacingMoveToNextLineShowText(a, this);
    }

    public override void AppendTo(StringBuilder a)
    {
        a.Append(GetHorizontalSpacing());
        a.Append(' ');
        a.Append(GetVerticalSpacing());
        a.Append(' ');
        // The text is passed through ContentOperatorHandler.evhf using its gpzj member, followed
        // by a space and a double-quote character.
        a.Append(ContentOperatorHandler.evhf(__n81d8105b693622eeddac9f3b().gpzj));
        a.Append(' ');
        a.Append('"');
    }

    public override void WriteWithState(RenderContext a, ITextRun b)
    {
        // Unlike RenderTo, the text is converted with the given text run b rather than with the
        // context's afdh().
        base.WriteWithState(a, b, OperandFactory.dayt(__n81d8105b693622eeddac9f3b(), b));
    }
}
