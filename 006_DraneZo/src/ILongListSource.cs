/*
 * Supplies a list of long values through one method.
 */
using System.Collections.Generic;

internal interface ILongListSource
{
    List<long> GetLongs();
}
