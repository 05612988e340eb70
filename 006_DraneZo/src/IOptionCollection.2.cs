/*
 * Looks up an OptionEntry by name and value, or returns the full entry list.
 */
using System.Collections.Generic;

internal interface IOptionCollection
{
    OptionEntry GetEntry(string name, string value);
    IList<OptionEntry> GetEntries();
}
