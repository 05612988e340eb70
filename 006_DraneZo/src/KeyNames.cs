/// <summary>
/// Holds three name constants, each decoded once when the type initialises.
/// </summary>
internal sealed class KeyNames
{
    public static readonly string FirstName = StringDecoder2.GetString(1580709007);
    public static readonly string SecondName = StringDecoder2.GetString(1580708995);
    public static readonly string ThirdName = StringDecoder2.GetString(1580709019);
}
