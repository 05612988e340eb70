/*
 * An ordered list of TabStop objects with paragraph indent and default tab settings, built in code
 * or read from XML. The read-only state is pushed down to every stop held at the moment it is set.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class TabStops : ICloneable
  {
    private List<TabStop> tabStops = new List<TabStop>();
    private bool isReadOnly;
    private double indent;
    private double hangingIndent;
    private TabAlignmentType defaultAlignment;
    private TabLeaderType defaultLeader;
    private double defaultPosition;

    internal double GetIndent()
    {
      return this.indent;
    }

    internal void SetIndent(double value)
    {
      this.indent = value;
    }

    internal double GetHangingIndent()
    {
      return this.hangingIndent;
    }

    internal void SetHangingIndent(double value)
    {
      this.hangingIndent = value;
    }

    internal TabAlignmentType GetDefaultAlignment()
    {
      return this.defaultAlignment;
    }

    internal void SetDefaultAlignment(TabAlignmentType value)
    {
      this.defaultAlignment = value;
    }

    internal TabLeaderType GetDefaultLeader()
    {
      return this.defaultLeader;
    }

    internal void SetDefaultLeader(TabLeaderType value)
    {
      this.defaultLeader = value;
    }

    internal double GetDefaultPosition()
    {
      return this.defaultPosition;
    }

    internal void SetDefaultPosition(double value)
    {
      this.defaultPosition = value;
    }

    public bool IsReadOnly
    {
      get
      {
        return this.isReadOnly;
      }
    }

    /// <summary>
    /// Returns at once if already read-only, so the collection can never be made writable again.
    /// Stops added after this call are not marked.
    /// </summary>
    internal void MarkReadOnly(bool isReadOnly)
    {
      if (this.isReadOnly)
        return;
      this.isReadOnly = isReadOnly;
      foreach (TabStop tabStop in this.tabStops)
        tabStop.MarkReadOnly(isReadOnly);
    }

    public TabStop Add()
    {
      TabStop tabStop = new TabStop();
      this.tabStops.Add(tabStop);
      return tabStop;
    }

    /// <summary>
    /// The position is set through the stop's setter right after creation, and a new stop is never
    /// read-only, so the value always takes effect.
    /// </summary>
    public TabStop Add(float position)
    {
      TabStop tabStop = this.Add();
      tabStop.Position = position;
      return tabStop;
    }

    /// <summary>
    /// Stores the given instance itself, so later changes made through the caller's reference show
    /// up in this list.
    /// </summary>
    public void Add(TabStop tabStop)
    {
      this.tabStops.Add(tabStop);
    }

    public int Count
    {
      get
      {
        return this.tabStops.Count;
      }
    }

    public TabStop Add(float position, TabLeaderType leaderType)
    {
      TabStop tabStop = this.Add(position);
      tabStop.LeaderType = leaderType;
      return tabStop;
    }

    private void RemoveTabStop(TabStop tabStop)
    {
      this.tabStops.Remove(tabStop);
    }

    /// <summary>
    /// Builds new stops from position, leader and alignment only. The copy is writable, and its
    /// indent, hanging indent and default fields keep their initial values.
    /// </summary>
    public object Clone()
    {
      TabStops tabStops = new TabStops();
      foreach (TabStop source in this.tabStops)
      {
        TabStop copy = tabStops.Add();
        copy.Position = source.Position;
        copy.LeaderType = source.LeaderType;
        copy.AlignmentType = source.AlignmentType;
      }
      return tabStops;
    }

    public TabStop this[int index]
    {
      get
      {
        return this.tabStops[index];
      }
      // Replaces the entry without checking IsReadOnly.
      set
      {
        this.tabStops[index] = value;
      }
    }

    /// <summary>
    /// Reads the following nodes and adds a stop for each element with the tab-stop name, taking
    /// its attributes. It stops at the first text node, end element or element of another name, and
    /// skips other node types such as whitespace or comments.
    /// </summary>
    internal void ReadTabStops(XmlReader reader)
    {
      while (reader.Read())
      {
        XmlNodeType nodeType = reader.NodeType;
        if (nodeType != XmlNodeType.Element)
        {
          switch (nodeType)
          {
            case XmlNodeType.Text:
              return;
            case XmlNodeType.EndElement:
              return;
          }
          continue;
        }
        if (reader.Name == StringTable5.Lookup(-844438718))
        {
          TabStop tabStop = new TabStop();
          tabStop.ReadAttributes(reader);
          this.Add(tabStop);
        }
        else
          return;
      }
    }
  }
}
