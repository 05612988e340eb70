using System.Collections;

/// <summary>
/// Utility class for export, which provides convenient methods for 
/// export operations such as mapping a object's string value etc.
/// </summary>
internal sealed class NameTables2
{
    /// <summary>
    /// Store the page box dictionary mapping between suite and string value.
    /// </summary>
    private static Hashtable boxNames;
    
    /// <summary>
    /// Store the page mode dictionary mapping between suite and string value.
    /// </summary>
    private static Hashtable pageModeNames;
    
    /// <summary>
    /// Store the page layout dictionary mapping between suite and string value.
    /// </summary>
    private static Hashtable layoutNames;
    
    /// <summary>
    /// Store the field type dictionary mapping between suite and string value.
    /// </summary>
    private static Hashtable fieldTypeNames;
    
    /// <summary>
    /// Prevents instantiation.
    /// </summary>
    private NameTables2()
    {
    }
    
    /// <summary>
    /// Static constructor.
    /// </summary>
    static NameTables2()
    {
        // The tables must exist before the Init methods fill them. The static constructor runs
        // once, before the first GetName call.
        boxNames = new Hashtable();
        pageModeNames = new Hashtable();
        layoutNames = new Hashtable();
        fieldTypeNames = new Hashtable();
        // After this point the tables are only read, and Hashtable supports many concurrent
        // readers.
        InitBoxNames();
        InitPageModeNames();
        InitLayoutNames();
        InitFieldTypeNames();
    }
	
	/// <summary>
	/// Gets the string description of the page box.
	/// </summary>
	/// <param name="e">The object to be described as string.</param>
	/// <returns>The name, or null if none is known.</returns>
    internal static string GetName(PdfPageBox e)
    {
        // Keys are boxed enum values, so a lookup matches only the same enum type and value; an
        // int with the same number finds nothing.
        return (string) DictionaryUtil.GetValueOrNull(boxNames, e);
    }
    
	/// <summary>
	/// Gets the string description of the page mode.
	/// </summary>
	/// <param name="e">The object to be described as string.</param>
	/// <returns>The name, or null if none is known.</returns>
    internal static string GetName(PageMode e)
    {
        return (string) DictionaryUtil.GetValueOrNull(pageModeNames, e);
    }
    
	/// <summary>
	/// Gets the string description of the page layout.
	/// </summary>
	/// <param name="e">The object to be described as string.</param>
	/// <returns>The name, or null if none is known.</returns>
    internal static string GetName(BookLayout e)
    {
        return (string) DictionaryUtil.GetValueOrNull(layoutNames, e);
    }
    
	/// <summary>
	/// Gets the string description of the field type.
	/// </summary>
	/// <param name="e">The object to be described as string.</param>
	/// <returns>The name, or null if none is known.</returns>
    internal static string GetName(FieldType e)
    {
        return (string) DictionaryUtil.GetValueOrNull(fieldTypeNames, e);
    }
	
    /// <summary>
    /// Initialize the page box table with data.
    /// </summary>
    private static void InitBoxNames()
    {
        // The array alternates enum value and name, so keep the items in pairs. The names are
        // written out exactly as given, so spelling and case matter.
        DictionaryUtil.AddAll(new object[]{PdfPageBox.MediaBox, "MediaBox", PdfPageBox.CropBox, "CropBox", PdfPageBox.BleedBox, "BleedBox", PdfPageBox.ArtBox, "ArtBox", PdfPageBox.TrimBox, "TrimBox"}, boxNames, null);
    }
    
    /// <summary>
    /// Initialize the page mode table with data.
    /// </summary>
    private static void InitPageModeNames()
    {
        DictionaryUtil.AddAll(new object[]{PageMode.FullScreen, "FullScreen", PageMode.UseNone, "UseNone", PageMode.UseOC, "UseOC", PageMode.UseOutlines, "UseOutlines", PageMode.UseThumbs, "UseThumbs"}, pageModeNames, null);
    }
    
    /// <summary>
    /// Initialize the page layout table with data.
    /// </summary>
    private static void InitLayoutNames()
    {
        DictionaryUtil.AddAll(new object[]{BookLayout.OneColumn, "OneColumn", BookLayout.SinglePage, "SinglePage", BookLayout.TwoColumnLeft, "TwoColumnLeft", BookLayout.TwoColumnRight, "TwoColumnRight", BookLayout.TwoPageLeft, "TwoPageLeft", BookLayout.TwoPageRight, "TwoPageRight"}, layoutNames, null);
    }
    
    /// <summary>
    /// Initialize the field type table with data.
    /// </summary>
    private static void InitFieldTypeNames()
    {
        DictionaryUtil.AddAll(new object[]{FieldType.Btn, "Btn", FieldType.Ch, "Ch", FieldType.Sig, "Sig", FieldType.Tx, "Tx"}, fieldTypeNames, null);
    }
}
