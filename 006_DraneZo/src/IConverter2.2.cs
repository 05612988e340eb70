/// <summary>
/// Maps an ArrayLength plus an array of ArrayLength arguments to a new ArrayLength.
/// </summary>
internal interface IConverter2
{
    ArrayLength   Convert(ArrayLength value, ArrayLength[] arguments);
}
