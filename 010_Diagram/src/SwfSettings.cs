/*
 * Holds export settings as plain fields, each with getters and setters. Eleven boolean flags start
 * true, while the embed-fonts flag starts false. The integer limits, DPI and counts start at zero,
 * embedded bytes and the file name start null, and the default name starts as "_ans". Five hash
 * tables are created with the instance and have no setters, so callers fill them in place through
 * the getters. The quality setter is the only one that checks its input; every other setter
 * accepts any value, including null or negative numbers.
 */
using System;
using System.Collections;

internal sealed class SwfSettings {
    private bool flagA = true;
    private bool flagB = true;
    /// <summary>
    /// Width, height, DPI, row and column counts all start at zero, and nothing here treats zero as
    /// special.
    /// </summary>
    private int widthLimit;
    private int heightLimit;
    private int dpiX;
    private bool flagC = true;
    private int rowCount;
    private int columnCount;
    private bool flagD = true;
    private bool flagE = true;
    private bool flagF = true;
    private bool flagG = true;
    private bool flagH = true;
    private bool flagI = true;
    private bool embedFonts;
    private bool flagJ = true;
    private bool flagK = true;
    /// <summary>
    /// The getter returns this same array, not a copy, so changes to it show up in the settings.
    /// </summary>
    private byte[] embeddedData;
    private string fileName;
    private string defaultName = "_ans";
    /// <summary>
    /// None of the tables is ever replaced. Entries added through GetTableA to GetTableE persist
    /// for the life of the settings object.
    /// </summary>
    private Hashtable tableA = new Hashtable();
    private Hashtable tableB = new Hashtable();
    private Hashtable tableC = new Hashtable();
    private Hashtable tableD = new Hashtable();
    private Hashtable tableE = new Hashtable();
    /// <summary>
    /// Starts at 95 and can only be set within 0 to 100 through SetQuality.
    /// </summary>
    private int quality = 95;

    public SwfSettings() {
    }

    public bool GetFlagA() {
        return flagA;
    }

    public void SetFlagA(bool value) {
        flagA = value;
    }

    public bool GetFlagB() {
        return flagB;
    }

    public void SetFlagB(bool value) {
        flagB = value;
    }

    public int GetWidthLimit() {
        return widthLimit;
    }

    public void SetWidthLimit(int value) {
        widthLimit = value;
    }

    public int GetHeightLimit() {
        return heightLimit;
    }

    public void SetHeightLimit(int value) {
        heightLimit = value;
    }

    public int GetDpiX() {
        return dpiX;
    }

    public void SetDpiX(int value) {
        dpiX = value;
    }

    public bool GetFlagC() {
        return flagC;
    }

    public void SetFlagC(bool value) {
        flagC = value;
    }

    public bool GetFlagD() {
        return flagD;
    }

    public void SetFlagD(bool value) {
        flagD = value;
    }

    public bool GetFlagE() {
        return flagE;
    }

    public void SetFlagE(bool value) {
        flagE = value;
    }

    public bool GetFlagF() {
        return flagF;
    }

    public void SetFlagF(bool value) {
        flagF = value;
    }

    public bool GetFlagG() {
        return flagG;
    }

    public void SetFlagG(bool value) {
        flagG = value;
    }

    public bool GetFlagH() {
        return flagH;
    }

    public void SetFlagH(bool value) {
        flagH = value;
    }

    public bool GetFlagI() {
        return flagI;
    }

    public void SetFlagI(bool value) {
        flagI = value;
    }

    public bool GetEmbedFonts() {
        return embedFonts;
    }

    public void SetEmbedFonts(bool value) {
        embedFonts = value;
    }

    public bool GetFlagJ() {
        return flagJ;
    }

    public void SetFlagJ(bool value) {
        flagJ = value;
    }

    public bool GetFlagK() {
        return flagK;
    }

    public void SetFlagK(bool value) {
        flagK = value;
    }

    public int GetRowCount() {
        return rowCount;
    }

    public void SetRowCount(int value) {
        rowCount = value;
    }

    public int GetColumnCount() {
        return columnCount;
    }

    public void SetColumnCount(int value) {
        columnCount = value;
    }

    public byte[] GetEmbeddedData() {
        return embeddedData;
    }

    public void SetEmbeddedData(byte[] value) {
        embeddedData = value;
    }

    public string GetFileName() {
        return fileName;
    }

    public void SetFileName(string value) {
        fileName = value;
    }

    public string GetDefaultName() {
        return defaultName;
    }

    public void SetDefaultName(string value) {
        defaultName = value;
    }

    public Hashtable GetTableA() {
        return tableA;
    }

    public Hashtable GetTableB() {
        return tableB;
    }

    public Hashtable GetTableC() {
        return tableC;
    }

    public Hashtable GetTableD() {
        return tableD;
    }

    public Hashtable GetTableE() {
        return tableE;
    }

    public int GetQuality() {
        return quality;
    }

    public void SetQuality(int value) {
        // Both ends are inclusive, so 0 and 100 are accepted. A value of -1 or 101 throws
        // ArgumentException and leaves the old value in place.
        if (value < 0 || value > 100) {
            throw new ArgumentException(StringTable.GetString2(-231418136));
        }
        quality = value;
    }
}
