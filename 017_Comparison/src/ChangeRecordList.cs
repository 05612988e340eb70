/*
 * Named List<km> type that adds no members of its own.
 */
using System.Collections.Generic;
internal sealed class ChangeRecordList : List<km>
{
}
