/// <summary>
/// Extends ngk with GetOffsets, which returns an int array.
/// </summary>
internal interface IOffsetProvider : ngk
{
    int[] GetOffsets();
}
