/*
 * Builds an ath from a dictionary that maps string names to string values.
 */
using System.Collections.Generic;

internal interface IBuilder
{
    ath Build(Dictionary<string, string> values);
}
