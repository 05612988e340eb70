/*
 * Pairs a loaded-state check with a Load method.
 */
using DraneZo;

internal interface ILoadable
{
    bool IsLoaded();

    void Load();
}
