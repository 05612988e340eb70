/// <summary>
/// Describes the bitmap format feature: two aliases, a fresh instance on each request, and a
/// display name looked up in the string table.
/// </summary>
internal sealed class BitmapFormat : FeatureBase {
    internal override string[] GetAliases() {
        return new string[]{BmpAlias.Get(), DibAlias.Get()};
    }

    internal override Instance CreateInstance() {
        return new BitmapFormat();
    }

    internal static string GetFormatName() {
        return StringTable.Get(-566246561);
    }	

    internal override string GetDisplayName() {
        return GetFormatName();
    }
}
