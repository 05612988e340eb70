/*
 * Defers releases of font hosts while a nesting depth is open. Attach gives each holder at most
 * one scope, created on first request and stored through the holder's target. Enter and Leave
 * bracket work. A Release during that time queues the host, and the Leave that brings depth back
 * to zero releases every queued host and empties the queue.
 */
#nullable disable
using System.Collections.Generic;

internal sealed class ReleaseScope
{
    private int depth;
    /// <summary>
    /// Keyed by host, so a host released several times within one scope is queued only once.
    /// </summary>
    private Dictionary<IFontHost, IFontHost> pending = new Dictionary<IFontHost, IFontHost>();
    private IOptionHolder root;
    private int count;
    private string name;
    private int lastValue = int.MinValue;

    private ReleaseScope(IOptionHolder newCanvas) => this.SetRoot(newCanvas);

    public static ReleaseScope Attach(IOptionHolder newCanvas)
    {
      if (newCanvas.GetTarget() == null)
        newCanvas.SetTarget(new ReleaseScope(newCanvas));
      return newCanvas.GetTarget();
    }

    internal IOptionHolder Root() => this.root;

    private void SetRoot(IOptionHolder value) => this.root = value;

    public void Enter() => ++this.depth;

    public void Leave()
    {
      --this.depth;
      if (this.depth != 0)
        return;
      foreach (IFontHost host in this.pending.Keys)
        ReleaseScope.ReleaseHost(host);
      this.pending.Clear();
    }

    /// <summary>
    /// Does nothing when the chained lookup yields null; otherwise calls dfxc on that result.
    /// </summary>
    private static void ReleaseHost(IFontHost masterPage)
    {
      if (masterPage.__nd86d8eada2174952ac675c12().__nc244cc53f16c062725e75c50() == null)
        return;
      masterPage.__nd86d8eada2174952ac675c12().__nc244cc53f16c062725e75c50().dfxc();
    }

    public bool IsDeferring() => this.depth > 0;

    internal void Release(IFontHost masterPage)
    {
      if (this.IsDeferring())
        this.pending[masterPage] = masterPage;
      else
        ReleaseScope.ReleaseHost(masterPage);
    }

    internal int Count() => this.count;

    internal void SetCount(int value) => this.count = value;

    internal string Name() => this.name;

    internal void SetName(string value) => this.name = value;

    internal int LastValue() => this.lastValue;

    internal void SetLastValue(int value) => this.lastValue = value;

    /// <summary>
    /// lastValue returns to int.MinValue, the same value it starts with.
    /// </summary>
    internal void Reset()
    {
      this.SetName((string) null);
      this.SetLastValue(int.MinValue);
      this.SetCount(0);
    }
}
