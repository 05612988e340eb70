/// <summary>
/// Lookup table for image resource identifier codes. Each of the nine keys, including -1 and the
/// non-contiguous 130 and 131, is paired with a name fetched from StringTable when the type
/// initializes.
/// </summary>
internal sealed class ImageResourceIdNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ -1, StringTable.GetTagName(-510310068) }, { 1, StringTable.GetTagName(-510322296) }, { 2, StringTable.GetTagName(-510308464) }, { 3, StringTable.GetTagName(-510322278) }, { 4, StringTable.GetTagName(-510322329) }, { 5, StringTable.GetTagName(-510322319) }, { 7, StringTable.GetTagName(-510322367) }, { 130, StringTable.GetTagName(-510322354) }, { 131, StringTable.GetTagName(-510322340) }};
}
