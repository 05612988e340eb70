/// <summary>
/// Format returns an object for a value, a target Type and a provider; TryFormat gives the result
/// through an out parameter and returns a bool.
/// </summary>
internal interface IFormatProvider2
{
    object Format(object p0, System.Type p1, System.IFormatProvider p2);

    bool TryFormat(object p0, System.Type p1, System.IFormatProvider p2, out object p3);
}
