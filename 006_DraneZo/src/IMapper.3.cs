/// <summary>
/// Remaps a muj value and reports a ushort length.
/// </summary>
internal interface IMapper
{
    muj Remap(muj value);
    ushort GetLength();
}
