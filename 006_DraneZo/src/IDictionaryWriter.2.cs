/*
 * Writes two dictionaries out through an seb value.
 */
using System.Collections;

internal interface IDictionaryWriter
{
    void Write(seb p0, IDictionary p1, IDictionary p2);
}
