/*
 * Maps a list of aak records to a list of whr results, given an IMeasurable2.
 */
using System.Collections.Generic;

internal interface IRecordMapper
{
    List<whr> Map(List<aak> records, IMeasurable2 measurable);
}
