/// <summary>
/// Registers one callable under a table-named key; it converts the first argument to double, casts
/// the second to string and passes both to albm.
/// </summary>
internal sealed class ParamElementMapper : BindingBase<ParamElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName()
    {
        return StringTable.yfi(990687202);
    }

    protected override void BuildMappings(BindingRegistry<ParamElement>.BindingBuilder builder)
    {
        builder.elgb(StringTable.yfi(990687199), new ElementHandler<ParamElement, ElementValue[]>(Invoke));
    }

    private void Invoke(ParamElement element, ElementValue[] arguments)
    {
        // Needs at least two arguments; fewer throws IndexOutOfRangeException, and a non-string
        // second argument fails the cast.
        double number = (double)System.Convert.ChangeType(arguments[0].aalw(), typeof(double));
        string text = (string)arguments[1].aalw();
        element.albm(number, text);
    }
}
