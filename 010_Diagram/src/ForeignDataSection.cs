/*
 * Loads and saves a ForeignData element, meaning its attributes followed by its raw byte content.
 * On load, Execute reads the attributes through OnLoad, then stores the element's bytes as both
 * the value and the raw value. For ink objects it also parses ink paths from ObjectData. On save,
 * Validate writes the element node, the attributes through WriteHeader, and then the bytes, but
 * only when the context does not report IsDesigned.
 */
using System;
using System.Xml;
using System.IO;
using Aspose.Diagram;

/// <summary>
/// Provides support to Load and Save ForeignData element.
/// </summary>
internal sealed class ForeignDataSection : DocumentProcessorBase
{
    /// <summary>
    /// The object filled in on load and read from on save.
    /// </summary>
    private ForeignData foreignData;

    /// <summary>
    /// Constructor to get the instance of an ForeignData.
    /// </summary>
    /// <param name="data">ForeignData object.</param>
    /// <param name="loadingContext">Specifies the Non- Xml loading context information.</param>
    public ForeignDataSection(ForeignData data, DisposableBase2 loadingContext)
        : base(data.GetAttributes(), loadingContext)
    {
        foreignData = data;
    }

    /// <summary>
    /// Performs Particular action like reading data before attributes.
    /// </summary>
    public override void Execute()
    {
        // Any failure during load is rethrown as a diagram error. Its message combines a localized
        // text with the context's element name and line number, followed by the original
        // exception's message.
        try
        {
            OnLoad();
            //-------------Content----------------------       
            foreignData.Value = GetSheet().ReadBytes();

            // The raw value is set from the same array that was just read into Value.
            foreignData.SetRawValue(foreignData.Value);
            if (foreignData.ForeignType == ForeignType.Ink)
            {
                // Ink parsing is best-effort. If reading the paths throws, the exception is
                // swallowed and SetInkPaths is not called, but the bytes already stored are kept.
                try
                {
                    InkDataReader reader = new InkDataReader(new MemoryStream(foreignData.ObjectData));
                    PathGroup paths = reader.ReadPaths();

                    foreignData.SetInkPaths(paths);
                }
                catch (Exception)
                {
                }
            }
        }
        catch (Exception exp)
        {
            string[] args = new string[2];
            args[0] = GetContext().GetElementName();
            args[1] = GetContext().GetLineNumber();
            DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231421885), args) + exp.Message);
        }
    }

    /// <summary>
    /// Processes attributes in the ForeignData element.
    /// </summary>
    protected override void OnLoad()
    {
        // Each attribute is read with the current property as its fallback. ForeignType and
        // CompressionType travel as text: the fallback is formatted and the result parsed back
        // into the enum. ObjectType travels as its integer value.
        foreignData.ForeignType = DiagramValueConverter.ParseForeignType(GetSheet().Read(StringTable.GetString2(-231446748), DiagramValueConverter.FormatForeignType(foreignData.ForeignType)));
        foreignData.ObjectType = (Aspose.Diagram.ObjectType)GetSheet().Read(StringTable.GetString2(-231446730), (Int32)foreignData.ObjectType);
        foreignData.ShowAsIcon = GetSheet().Read(StringTable.GetString2(-231446777), foreignData.ShowAsIcon);
        foreignData.ObjectWidth = GetSheet().Read(StringTable.GetString2(-231446768), foreignData.ObjectWidth);
        foreignData.ObjectHeight = GetSheet().Read(StringTable.GetString2(-231446558), foreignData.ObjectHeight);
        foreignData.MappingMode = GetSheet().Read(StringTable.GetString2(-231446579), foreignData.MappingMode);
        foreignData.ExtentX = GetSheet().Read(StringTable.GetString2(-231446561), foreignData.ExtentX);
        foreignData.ExtentY = GetSheet().Read(StringTable.GetString2(-231446611), foreignData.ExtentY);
        foreignData.CompressionType = DiagramValueConverter.ParseCompressionType(GetSheet().Read(StringTable.GetString2(-231446621), DiagramValueConverter.FormatCompressionType(foreignData.CompressionType)));
        foreignData.CompressionLevel = GetSheet().Read(StringTable.GetString2(-231446647), foreignData.CompressionLevel);
    }

    /// <summary>
    /// Saves attributes in the ForeignData element.
    /// </summary>
    protected override void WriteHeader()
    {
        //-------------------ForeignData Attribute-----------------------
        GetList().Write(StringTable.GetString2(-231446748), DiagramValueConverter.FormatForeignType(foreignData.ForeignType));
        GetList().Write(StringTable.GetString2(-231446730), (Int32)foreignData.ObjectType);
        GetList().Write(StringTable.GetString2(-231446777), foreignData.ShowAsIcon);
        GetList().Write(StringTable.GetString2(-231446768), foreignData.ObjectWidth);
        GetList().Write(StringTable.GetString2(-231446558), foreignData.ObjectHeight);
        GetList().Write(StringTable.GetString2(-231446579), foreignData.MappingMode);
        GetList().Write(StringTable.GetString2(-231446561), foreignData.ExtentX);
        GetList().Write(StringTable.GetString2(-231446611), foreignData.ExtentY);
        // CompressionType is written only when its text differs from that of CompressionType.No.
        // CompressionLevel is written with 0 as an extra argument; the other attributes are
        // written unconditionally.
        GetList().WriteUnlessDefault(StringTable.GetString2(-231446621), DiagramValueConverter.FormatCompressionType(foreignData.CompressionType), DiagramValueConverter.FormatCompressionType(CompressionType.No));
        GetList().Write(StringTable.GetString2(-231446647), foreignData.CompressionLevel, 0d);
    }

    /// <summary>
    /// Performs Particular action like saving data after attributes.
    /// </summary>
    public override void Validate()
    {
        // When the context reports IsDesigned, nothing at all is written for this element.
        if (GetContext().IsDesigned() == false)
        {
            //-------------------ForeignData Attribute-----------------------
            GetList().WriteNode(GetContext().GetElementName());
            WriteHeader();
            //-------------Content----------------------
            byte[] enc = foreignData.Value;
            // The content bytes are written after the header within the same node, followed by a
            // parameterless Write.
            GetList().WriteNode(enc);
            GetList().Write();
        }
    }
}
