/*
 * Appends bwi records and returns a List of ITextStyle records.
 */
using System.Collections.Generic;

internal interface IRecordBuffer
{
    void Append(bwi record);
    System.Collections.Generic.List<ITextStyle> GetRecords();
}
