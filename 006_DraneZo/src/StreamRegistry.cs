/*
 * Keeps one ordered list of input holders and one of output holders, plus a quality setting, and
 * opens a stream for a holder chosen by index. Each holder's StreamKind decides whether a file is
 * opened by name or the holder's own stream is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal class StreamRegistry : ModuleBase2, IItemList3, IItemCollection3
{
    private List<IItemHolder> items;

    private List<IItemHolder> outputs;

    /// <summary>
    /// Defaults to 95. SetQuality accepts 0 through 100 inclusive and throws ArgumentException
    /// otherwise.
    /// </summary>
    private int quality = 95;

    internal StreamRegistry()
    {
        items = new List<IItemHolder>();
        outputs = new List<IItemHolder>();
    }

    public List<IItemHolder> GetItems()
    {
        return items;
    }

    public void AddItem(IItemHolder a)
    {
        GetItems().Add(a);
    }

    public List<IItemHolder> Outputs()
    {
        return outputs;
    }

    public void AddOutput(IItemHolder a)
    {
        Outputs().Add(a);
    }

    public virtual string Label()
    {
        return "Image";
    }

    public int GetQuality()
    {
        return quality;
    }

    public void SetQuality(int a)
    {
        if (a < 0 || a > 100)
        {
            throw new ArgumentException("Quality can be in range 0..100");
        }

        quality = a;
    }

    /// <summary>
    /// The index must be valid for GetItems, or the list indexer throws
    /// ArgumentOutOfRangeException. Any kind other than FileName or Stream throws
    /// ArgumentException.
    /// </summary>
    internal Stream OpenSourceStream(int a)
    {
        switch (GetItems()[a].StreamKind)
        {
            case NodeKind6.FileName:
                return File.OpenRead((GetItems()[a] as NamedSource).GetSourceName());
            case NodeKind6.Stream:
                return (GetItems()[a] as StreamSource3).GetStream();
            default:
                throw new ArgumentException("Other source types are impossible");
        }
    }

    /// <summary>
    /// Works like OpenSourceStream on the output list, except that the file is opened with
    /// File.Create, which creates a new file or overwrites an existing one.
    /// </summary>
    internal Stream OpenTargetStream(int a)
    {
        switch (Outputs()[a].StreamKind)
        {
            case NodeKind6.FileName:
                return File.Create((Outputs()[a] as NamedSource).GetSourceName());
            case NodeKind6.Stream:
                return (Outputs()[a] as StreamSource3).GetStream();
            default:
                throw new ArgumentException("Other source types are impossible");
        }
    }
}
