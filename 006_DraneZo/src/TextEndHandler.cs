internal sealed class TextEndHandler : ContentOperatorBase2
{
    protected override void RunCore(OperatorVisitor a)
    {
        // Ends the text object through the visitor.
        a.exou().__n110c77f99173e4711648c64f();
    }

    public override DraneZo.Operator __n71e9871cade7e3989f6eb91e(int a)
    {
        return new DraneZo.Operators.ET(a, this);
    }
}
