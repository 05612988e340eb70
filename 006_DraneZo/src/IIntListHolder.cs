/*
 * Exposes a List of long values through a single accessor method.
 */
using System.Collections.Generic;

interface IIntListHolder
{
    List<long> GetValues();
}
