/// <summary>
/// Plain width and height pair stored as private double values.
/// </summary>
internal sealed class SizeHolder
{
    private double width;
    private double height;
}
