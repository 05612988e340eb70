/// <summary>
/// Converts an object to a target Type under an IFormatProvider; TryConvert returns a bool and
/// gives the result as an out value.
/// </summary>
internal interface IValueConverter2
{
    object Convert(object p0, System.Type p1, System.IFormatProvider p2);
    bool TryConvert(object p0, System.Type p1, System.IFormatProvider p2, out object p3);
}
