/// <summary>
/// A single Convert method that maps a zrc to a ueg.
/// </summary>
internal interface IConverterFactory
{
    global::ueg Convert(
        global::zrc p0);
}
