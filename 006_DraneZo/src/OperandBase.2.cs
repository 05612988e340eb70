/// <summary>
/// Abstract operand; subclasses supply text and evaluation; priority and level default 0, Format
/// falls back to GetText.
/// </summary>
internal abstract class OperandBase
{
    public abstract string GetText();
    public abstract int Evaluate(RtfContext context);

    public virtual int GetPriority() => 0;

    public virtual int GetLevel() => 0;

    public override string ToString() => GetText();
    public virtual string Format(int value) => ToString();
}
