/*
 * Name plus a string-to-string map in public fields, both null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ResourceTable
{
    public string Name;

    public Dictionary<string, string> Values;
}
