/// <summary>
/// Declares a COM-visible list type that adds no members to ListBase.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[TypeMapping(MappingMode.Default)]
internal sealed class LineCollection : ListBase
{
}
