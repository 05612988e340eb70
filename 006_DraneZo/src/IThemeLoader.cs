/*
 * Reports whether it is loaded and which keys it has, and Load fills a caller-supplied ITheme list
 * for a given name.
 */
using System.Collections.Generic;

internal interface IThemeLoader
{
    bool IsLoaded();
    string[] GetKeys();
    void Load(string name, List<ITheme> themes);
}
