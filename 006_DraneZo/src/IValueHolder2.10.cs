/// <summary>
/// Exposes an object Value, source and target Types, and a ScalarStyle.
/// </summary>
internal interface IValueHolder2
{
    System.Object Value();

    System.Type SourceType();

    System.Type TargetType();

    global::ScalarStyle Style();
}
