/*
 * Builds a kma from a string-to-string dictionary.
 */
using System.Collections.Generic;

internal interface IResourceFactory2
{
    kma Create(Dictionary<string, string> arg0);
}
