/// <summary>
/// Gives an Int32 Width and a Double Scale, and Measure maps an nbz to an Int32.
/// </summary>
internal interface IMeasurable
{
    System.Int32 Width();

    System.Double Scale();

    global::System.Int32 Measure(global::nbz p0);
}
