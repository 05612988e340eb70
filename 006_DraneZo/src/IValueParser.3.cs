/// <summary>
/// A generic Parse that returns object, plus CanParse and a Text string.
/// </summary>
internal interface IValueParser : IPropertyAccessor, zhn
{
    global::System.Object Parse<T_a>();

    global::System.Boolean CanParse();

    global::System.String Text();
}
