/*
 * Keeps a layer kind, a standalone flag, and a stack of integer lists stored in a dictionary whose
 * keys run from 0 to Count-1, with the highest key on top.
 */
using System.Collections.Generic;

internal sealed class RenderLayer
{
    private readonly LayerKind source;

    private readonly Dictionary<int, List<int>> levels = new Dictionary<int, List<int>>();

    private readonly bool standalone = true;

    internal RenderLayer(LayerKind kind, bool isStandalone)
    {
        source = kind;
        standalone = isStandalone;
    }

    internal LayerKind GetSource()
    {
        LayerKind result = source;

        return result;
    }

    internal bool IsNested()
    {
        bool result = !standalone;

        return result;
    }

    internal void SetLevel(List<int> level)
    {
        levels[levels.Count - 1] = level;
    }

    internal void AddLevel(List<int> level)
    {
        levels.Add(levels.Count, level);
    }

    /// <summary>
    /// Keeps the bottom level: with one level left it returns null, otherwise it drops the top and
    /// returns the new top, so keys 0,1,2 leave 0,1 and level 1 is returned.
    /// </summary>
    internal List<int> PopLevel()
    {
        List<int> result;
        if (levels.Count == 1)
        {
            result = null;
        }
        else
        {
            levels.Remove(levels.Count - 1);
            result = PeekLevel();
        }

        return result;
    }

    internal List<int> PeekLevel()
    {
        return levels[levels.Count - 1];
    }
}
