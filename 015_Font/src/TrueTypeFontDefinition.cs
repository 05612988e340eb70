/*
 * Describes a TrueType font built from one face and a set of raw tables. The face is a
 * FontFaceBase subtype that carries a name and a bounding box, plus either Os2Metrics weight and
 * width classes or an embedded program. Tables are RawTable subtypes that hold an id and bytes.
 * AddTable files every table by id and also files cmap tables by entry index. The font name is
 * read from the face set through SetFace.
 */
using System.Collections.Generic;

internal sealed class TrueTypeFontDefinition : Aspose.Font.Sources.FontDefinition
{
    /// <summary>
    /// Base for face descriptions: a face name and a bounding box given as minimum and maximum x
    /// and y, all of which can be replaced through setters.
    /// </summary>
    public abstract class FontFaceBase
    {
        private string faceName;

        private float minX;

        private float minY;

        private float maxX;

        private float maxY;

        public FontFaceBase(string faceName, float minX, float minY, float maxX, float maxY)
        {
            this.faceName = faceName;
            this.minX = minX;
            this.maxX = maxX;
            this.maxY = maxY;
            this.minY = minY;
        }

        public string GetFaceName()
        {
            return faceName;
        }

        public void SetFaceName(string value)
        {
            faceName = value;
        }

        public float GetMinX()
        {
            return minX;
        }

        public void SetMinX(float value)
        {
            minX = value;
        }

        public float GetMinY()
        {
            return minY;
        }

        public void SetMinY(float value)
        {
            minY = value;
        }

        public float GetMaxX()
        {
            return maxX;
        }

        public void SetMaxX(float value)
        {
            maxX = value;
        }

        public float GetMaxY()
        {
            return maxY;
        }

        public void SetMaxY(float value)
        {
            maxY = value;
        }
    }

    /// <summary>
    /// Adds weight and width classes to a face. The constructor takes shorts and widens them to
    /// int, so the setters also accept values outside the short range.
    /// </summary>
    public sealed class Os2Metrics : FontFaceBase
    {
        private int weightClass;

        private int widthClass;

        public Os2Metrics(string faceName, float minX, float minY, float maxX, float maxY, short weightClass, short widthClass)
            : base(faceName, minX, minY, maxX, maxY)
        {
            this.weightClass = weightClass;
            this.widthClass = widthClass;
        }

        public int GetWeightClass()
        {
            return weightClass;
        }

        public void SetWeightClass(int value)
        {
            weightClass = value;
        }

        public int GetWidthClass()
        {
            return widthClass;
        }

        public void SetWidthClass(int value)
        {
            widthClass = value;
        }
    }

    /// <summary>
    /// Adds an embedded flag and the font program bytes to a face. The array is stored as given, so
    /// later changes made by the caller show through GetProgramData.
    /// </summary>
    public sealed class EmbeddedFontProgram : FontFaceBase
    {
        private bool embedded;

        private byte[] programData;

        public EmbeddedFontProgram(bool embedded, string faceName, float minX, float minY, float maxX, float maxY, byte[] programData)
            : base(faceName, minX, minY, maxX, maxY)
        {
            this.embedded = embedded;
            this.programData = programData;
        }

        internal byte[] GetProgramData()
        {
            return programData;
        }

        internal void SetProgramData(byte[] value)
        {
            programData = value;
        }

        public bool IsEmbedded()
        {
            return embedded;
        }

        public void SetEmbedded(bool value)
        {
            embedded = value;
        }
    }

    /// <summary>
    /// Base for tables kept as raw bytes with an integer id. That id is the key AddTable uses in
    /// the by-id dictionary.
    /// </summary>
    public abstract class RawTable
    {
        private byte[] data;

        private int tableId;

        public RawTable(int tableId, byte[] data)
        {
            this.data = data;
            this.tableId = tableId;
        }

        public byte[] GetData()
        {
            return data;
        }

        public void SetData(byte[] value)
        {
            data = value;
        }

        public int GetTableId()
        {
            return tableId;
        }

        public void SetTableId(int value)
        {
            tableId = value;
        }
    }

    /// <summary>
    /// A cmap table with an entry index and a language id. The entry index is the key AddTable uses
    /// for the by-index dictionary.
    /// </summary>
    public sealed class CmapTable : RawTable
    {
        private int entryIndex;

        private short languageId;

        public CmapTable(int tableId, int entryIndex, byte[] data, short languageId)
            : base(tableId, data)
        {
            this.entryIndex = entryIndex;
            this.languageId = languageId;
        }

        public int GetEntryIndex()
        {
            return entryIndex;
        }

        public void SetEntryIndex(int value)
        {
            entryIndex = value;
        }

        public short GetLanguageId()
        {
            return languageId;
        }

        public void SetLanguageId(short value)
        {
            languageId = value;
        }
    }

    /// <summary>
    /// Stores units per em, the bounding box, macStyle and indexToLocFormat next to the raw bytes.
    /// This class does not derive these values from the bytes or check them against the bytes.
    /// </summary>
    public sealed class HeadTable : RawTable
    {
        private short unitsPerEm;

        private short xMin;

        private short yMin;

        private short xMax;

        private short yMax;

        private short macStyle;

        private short indexToLocFormat;

        public HeadTable(int tableId, short unitsPerEm, short xMin, short yMin, short xMax, short yMax, short macStyle, short indexToLocFormat, byte[] data)
            : base(tableId, data)
        {
            this.unitsPerEm = unitsPerEm;
            this.xMin = xMin;
            this.yMin = yMin;
            this.xMax = xMax;
            this.yMax = yMax;
            this.macStyle = macStyle;
            this.indexToLocFormat = indexToLocFormat;
        }

        public short GetUnitsPerEm()
        {
            return unitsPerEm;
        }

        public void SetUnitsPerEm(short value)
        {
            unitsPerEm = value;
        }

        public short GetXMinValue()
        {
            return xMin;
        }

        public void SetXMinValue(short value)
        {
            xMin = value;
        }

        public short GetYMinValue()
        {
            return yMin;
        }

        public void SetYMinValue(short value)
        {
            yMin = value;
        }

        public short GetXMaxValue()
        {
            return xMax;
        }

        public void SetXMaxValue(short value)
        {
            xMax = value;
        }

        public short GetYMaxValue()
        {
            return yMax;
        }

        public void SetYMaxValue(short value)
        {
            yMax = value;
        }

        public short GetMacStyle()
        {
            return macStyle;
        }

        public void SetMacStyle(short value)
        {
            macStyle = value;
        }

        public short GetIndexToLocFormat()
        {
            return indexToLocFormat;
        }

        public void SetIndexToLocFormat(short value)
        {
            indexToLocFormat = value;
        }
    }

    /// <summary>
    /// Null until SetFace runs. FontName and FontNames dereference it, so a face must be set before
    /// either is read.
    /// </summary>
    private FontFaceBase face;

    /// <summary>
    /// Holds only cmap tables, keyed by entry index and filled only by AddTable.
    /// </summary>
    private Dictionary<int, RawTable> tablesByIndex = new Dictionary<int, RawTable>();

    /// <summary>
    /// Holds every added table, keyed by table id.
    /// </summary>
    private Dictionary<int, RawTable> tablesById = new Dictionary<int, RawTable>();

    public override string FontName => GetFace().GetFaceName();

    /// <summary>
    /// Wraps the single face name; no other names or languages are added.
    /// </summary>
    public override Aspose.Font.MultiLanguageString FontNames => new Aspose.Font.MultiLanguageString(FontName);

    /// <summary>
    /// Fixes the font type to TTF and passes null as the second base argument.
    /// </summary>
    public TrueTypeFontDefinition()
        : base(Aspose.Font.FontType.TTF, null)
    {
    }

    public void SetFace(FontFaceBase value)
    {
        face = value;
    }

    public void AddTable(RawTable table)
    {
        // A later table with the same id replaces the earlier one here, and a cmap with a repeated
        // entry index does the same in tablesByIndex. A replaced cmap can therefore stay in
        // tablesByIndex after leaving tablesById.
        tablesById[table.GetTableId()] = table;
        CmapTable cmap = table as CmapTable;
        if (cmap != null)
        {
            tablesByIndex[cmap.GetEntryIndex()] = table;
        }
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers affect this definition.
    /// </summary>
    internal Dictionary<int, RawTable> GetTablesByIndex()
    {
        return tablesByIndex;
    }

    internal Dictionary<int, RawTable> GetTablesById()
    {
        return tablesById;
    }

    internal FontFaceBase GetFace()
    {
        return face;
    }
}
