/// <summary>
/// Two-way converter in which the same ConversionInput yields a ForwardResult or a BackwardResult,
/// depending on the direction called.
/// </summary>
internal interface IConverter4
{
    ForwardResult ConvertForward(ConversionInput input);

    BackwardResult ConvertBackward(ConversionInput input);
}
