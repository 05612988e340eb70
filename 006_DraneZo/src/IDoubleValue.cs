/// <summary>
/// Extends IBox2 with padding, width, a settable left value, a ValueKind and a string form.
/// </summary>
internal interface IDoubleValue : IBox2
{
    Padding     GetPadding();
    double     GetWidth();
    double     GetLeft();
    void    SetLeft(double left);
    ValueKind     GetKind();
    string ToString();
}
