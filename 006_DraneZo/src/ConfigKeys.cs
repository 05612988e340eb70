/// <summary>
/// Holds two static strings, each read from StringDecoder2 during type initialization.
/// </summary>
internal struct ConfigKeys
{
    public static string FirstKey = StringDecoder2.GetString(1580249381);

    public static string SecondKey = StringDecoder2.GetString(1580249407);
}
