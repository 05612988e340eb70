/*
 * Holds option values behind get/set pairs with no cross-checks. Most flags start true, enabled
 * starts false, and the sizes and counts start at zero. The five string dictionaries are created
 * with the object and have no setters, so callers fill the returned instances in place. Only the
 * maximum level is validated.
 */
using System;
using System.Collections.Generic;
using System.Security;

internal sealed class ConfigurationOptions
{
    private int width;
    private int height;
    private int depth;
    /// <summary>
    /// Flags A to K all default to true; only enabled defaults to false.
    /// </summary>
    private bool flagA = true;
    private bool flagB = true;
    private int rowCount;
    private int columnCount;
    private bool flagC = true;
    private bool flagD = true;
    private bool flagE = true;
    private bool flagF = true;
    private bool flagG = true;
    private bool flagH = true;
    private bool flagI = true;
    private bool enabled;
    private bool flagJ = true;
    private bool flagK = true;
    /// <summary>
    /// Payload and label stay null until set.
    /// </summary>
    private byte[] payload;
    private string label;
    /// <summary>
    /// Looked up once per instance, when the object is constructed.
    /// </summary>
    private string defaultName = StringTable.bbaj(1815061956);
    /// <summary>
    /// Returned by reference, so a caller's changes show up for every later caller of the same
    /// getter.
    /// </summary>
    private Dictionary<string, string> tableA = new Dictionary<string, string>();
    private Dictionary<string, string> tableB = new Dictionary<string, string>();
    private Dictionary<string, string> tableC = new Dictionary<string, string>();
    private Dictionary<string, string> tableD = new Dictionary<string, string>();
    private Dictionary<string, string> tableE = new Dictionary<string, string>();
    /// <summary>
    /// 0x5f is 95, inside the range SetMaxLevel accepts.
    /// </summary>
    private int maxLevel = 0x5f;

    public ConfigurationOptions()
    {
    }

    public bool GetFlagA() => 
        this.flagA;
    public void SetFlagA(bool value)
    {
        this.flagA = value;
    }

    public bool GetFlagB() => 
        this.flagB;
    public void SetFlagB(bool value)
    {
        this.flagB = value;
    }

    public int GetWidth() => 
        this.width;
    /// <summary>
    /// Width, height and depth are stored as given, including zero or negative values.
    /// </summary>
    public void SetWidth(int value)
    {
        this.width = value;
    }

    public int GetHeight() => 
        this.height;
    public void SetHeight(int value)
    {
        this.height = value;
    }

    public int GetDepth() => 
        this.depth;
    public void SetDepth(int value)
    {
        this.depth = value;
    }

    public bool GetFlagC() => 
        this.flagC;
    public void SetFlagC(bool value)
    {
        this.flagC = value;
    }

    public bool GetFlagD() => 
        this.flagD;
    public void SetFlagD(bool value)
    {
        this.flagD = value;
    }

    public bool GetFlagE() => 
        this.flagE;
    public void SetFlagE(bool value)
    {
        this.flagE = value;
    }

    public bool GetFlagF() => 
        this.flagF;
    public void SetFlagF(bool value)
    {
        this.flagF = value;
    }

    public bool GetFlagG() => 
        this.flagG;
    public void SetFlagG(bool value)
    {
        this.flagG = value;
    }

    public bool GetFlagH() => 
        this.flagH;
    public void SetFlagH(bool value)
    {
        this.flagH = value;
    }

    public bool GetFlagI() => 
        this.flagI;
    public void SetFlagI(bool value)
    {
        this.flagI = value;
    }

    public bool GetEnabled() => 
        this.enabled;
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public bool GetFlagJ() => 
        this.flagJ;
    public void SetFlagJ(bool value)
    {
        this.flagJ = value;
    }

    public bool GetFlagK() => 
        this.flagK;
    public void SetFlagK(bool value)
    {
        this.flagK = value;
    }

    public int GetRowCount() => 
        this.rowCount;
    /// <summary>
    /// Row and column counts are likewise not checked against each other or against the sizes.
    /// </summary>
    public void SetRowCount(int value)
    {
        this.rowCount = value;
    }

    public int GetColumnCount() => 
        this.columnCount;
    public void SetColumnCount(int value)
    {
        this.columnCount = value;
    }

    public byte[] GetPayload() => 
        this.payload;
    public void SetPayload(byte[] value)
    {
        this.payload = value;
    }

    public string GetLabel() => 
        this.label;
    public void SetLabel(string value)
    {
        this.label = value;
    }

    public string GetDefaultName() => 
        this.defaultName;
    public void SetDefaultName(string value)
    {
        this.defaultName = value;
    }

    public Dictionary<string, string> GetTableA() => 
        this.tableA;
    public Dictionary<string, string> GetTableB() => 
        this.tableB;
    public Dictionary<string, string> GetTableC() => 
        this.tableC;
    public Dictionary<string, string> GetTableD() => 
        this.tableD;
    public Dictionary<string, string> GetTableE() => 
        this.tableE;
    public int GetMaxLevel() => 
        this.maxLevel;
    public void SetMaxLevel(int value)
    {
        // The range is inclusive: 0 and 100 are stored, while -1 or 101 throw ArgumentException
        // and leave the previous value.
        if ((value < 0) || (value > 100))
        {
            throw new ArgumentException(StringTable.bbaj(1815082735));
        }
        this.maxLevel = value;
    }
}
