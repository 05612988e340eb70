/// <summary>
/// Abstract msi subclass carrying a mod Source and a bxw Info.
/// </summary>
internal abstract class ShapeBase : msi
{
    public mod Source;
    public bxw Info;
}
