/// <summary>
/// Reads bytes, objects, measures and text from a value context; measures and text also take a
/// string and a double start value.
/// </summary>
internal interface IValueAccessor
{
    byte[] GetBytes(ValueContext context);
    object GetObject(ValueContext context);
    Measure GetMeasure(ValueContext context, string value, double start);
    string GetText(ValueContext context, string value, double start);

}
