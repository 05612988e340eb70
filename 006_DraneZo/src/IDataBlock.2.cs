/// <summary>
/// Contract returning long and int arrays plus untyped header, footer, marker and extra objects,
/// and holding a scalar that is set or read as either decimal or long.
/// </summary>
internal interface IDataBlock
{
    long[] GetValues();
    long[] GetKeys();
    int[] GetIndices();
    long[] GetOffsets();
    object GetHeader();
    object GetFooter();
    object GetMarker();
    long[] GetCounts();
    object GetExtra();
    void SetDecimal(decimal value);
    void SetInt64(long value);
    void SetInt64(long value, bool flag);
    void SetDecimal(decimal value, bool flag);
    decimal GetDecimal();
    long GetInt64();
}
