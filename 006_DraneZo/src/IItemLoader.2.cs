/*
 * Loads a list of file info items from a settings dictionary, with a boolean option.
 */
using System.Collections.Generic;

internal interface IItemLoader
{
    IList<IFileInfo> LoadItems(SettingsDictionary p0, bool p1);
}
