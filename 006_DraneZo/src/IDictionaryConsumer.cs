/*
 * Receives integer-keyed dictionaries of either bounds or number arrays through two Accept
 * overloads.
 */
using System.Collections.Generic;

internal interface IDictionaryConsumer
{
    void Accept(System.Collections.Generic.Dictionary<int, IBounds> items);
    void Accept(System.Collections.Generic.Dictionary<int, INumberArray> items);
}
