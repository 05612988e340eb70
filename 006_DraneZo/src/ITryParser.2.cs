/// <summary>
/// TryParse takes a ConversionOwner and an object, returns a Boolean and gives a HandleBase through
/// its out parameter.
/// </summary>
internal interface ITryParser
{
    System.Boolean TryParse(
        global::ConversionOwner p0,
        global::System.Object p1,
        out global::HandleBase p2);
}
