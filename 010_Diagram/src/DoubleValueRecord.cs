using System;

/// <summary>
/// ShapeSheet ScaleWidth decorator.
/// </summary>
internal sealed class DoubleValueRecord : NumericRecord
{

    #region methods

    /// <summary>
    /// Initializes a new instance of the DoubleValueRecord class.
    /// </summary>
    /// <param name="data">Byte stream which contains ScaleWidthCell datas.</param>
    /// <param name="align">Align in bytes.</param>
    public DoubleValueRecord(byte[] data, int align)
        : base(data, align)
    {
    }

    /// <summary>
    /// Initializes a new instance of the DoubleValueRecord class.
    /// </summary>
    /// <param name="scaleWidth">The double width.</param>
    public DoubleValueRecord(double scaleWidth)
        : base(0d)
    {
        // The value is converted with 4 as the precision argument before storage.
        double oriValue = DiagramValueConverter.KilometresToInches(scaleWidth, 4);
        this.SetValue(oriValue);
    }

    #endregion

    #region properties

    /// <summary>
    /// Invokes the decorated object to get formula.
    /// </summary>
    /// <param name="args"></param>
    /// <returns>Formula decorated</returns>
    public override string FormatText(params string[] args)
    {
        double res = 0.0;
        // Converts back with the same precision used when storing.
        res = DiagramValueConverter.InchesToKilometres(GetValue(), 4);
        return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(res), StringTable.GetString2(-231453555));
    }

    /// <summary>
    /// Invokes the decorated object to get data.
    /// </summary>
    /// <returns>Bytes represent this decorated object.</returns>
    public override byte[] SerializeBytes()
    {
        byte[] ret = new byte[GetLength()];
        // The first byte is the fixed type tag 0x48; the double follows from byte 1.
        ret[0] = 0x48;
        byte[] tmpValue = BinaryConverter.CreateDoubleBytes(GetValue());
        Array.Copy(tmpValue, 0, ret, 1, tmpValue.Length);
        return ret;
    }
    #endregion
}
