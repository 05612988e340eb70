/// <summary>
/// Looks up a font width type's name and numeric value by using the enum's integer as an index into
/// two static arrays.
/// </summary>
internal sealed class FontWidthTables {
    private static string[] widthNames;
    private static int[] widthValues;
    public static int GetWidthValue(Aspose.Pcl.Font.WidthType widthType) {
        return widthValues[(int)widthType];
    }
    public static string GetWidthName(Aspose.Pcl.Font.WidthType widthType) {
        return widthNames[(int)widthType];
    }
}
