/*
 * Supplies a mutable list of long values.
 */
using System.Collections.Generic;

interface ILongListProvider
{
    List<long> GetLongs();
}
