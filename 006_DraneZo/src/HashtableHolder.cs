/*
 * Mutable holder with one public non-generic Hashtable field, which is null until assigned.
 */
using System.Collections;

internal sealed class HashtableHolder
{
    public Hashtable Table;
}
