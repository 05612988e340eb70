/// <summary>
/// Shared int array whose reference is fixed once the type initializes, though its elements stay
/// writable.
/// </summary>
internal static class ConstantTable
{
    internal static readonly int[] Values;
}
