/// <summary>
/// Base for primitive values that accept no keyed setting: its int, float and string setters each
/// call ParseErrors.dspe().
/// </summary>
internal abstract class ShapeRendererBase : PrimitiveValue
{
    public override void __n075745adbd02c3a56d2f2b12(ushort key, int value)
        => ParseErrors.dspe();

    public override void __n91f72422902121ab5ae7e51a(ushort key, float value)
        => ParseErrors.dspe();

    public override void __n6493d42940b620a15fc23125(ushort key, string value)
        => ParseErrors.dspe();
}
