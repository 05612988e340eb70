/*
 * Declares access to a snapshot's long and int arrays, its offsets and indices and several object
 * slots, plus one scalar that can be read or set as either a decimal or a long. Each setter has a
 * second overload that adds a notify flag.
 */
using DraneZo;

internal interface IDataSnapshot
{
    long[] GetInt64Buffer();
    long[] GetInt64Values();
    int[] GetInt32Values();
    long[] GetOffsets();
    object GetTag();
    object GetSource();
    object GetOwner();
    long[] GetIndices();
    object GetState();
    void SetDecimal(decimal value);
    void SetInt64(long value);
    void SetInt64(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetInt64();
}
