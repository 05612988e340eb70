/*
 * Builds a ProtectionKey from a dictionary of string keys and string values.
 */
using System.Collections.Generic;

internal interface IConfigReader
{
    ProtectionKey CreateProtectionKey(Dictionary<string, string> crypto);
}
