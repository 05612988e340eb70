/*
 * Describes one tab stop by position, alignment and leader, and can be filled from XML attributes.
 * Once it is marked read-only, its setters silently ignore new values.
 */
namespace DraneZo.Text
{
    using System;
    using System.Xml;

    public class TabStop
  {
    private float position = -1f;
    private TabLeaderType leaderType = TabLeaderType.None;
    private bool isReadOnly;
    private TabAlignmentType alignmentType;

    public TabStop()
    {
      this.alignmentType = TabAlignmentType.Left;
      this.leaderType = TabLeaderType.None;
    }

    /// <summary>
    /// Leaves alignmentType at default(TabAlignmentType) and leaderType at None.
    /// </summary>
    public TabStop(float position)
    {
      this.position = position;
    }

    public float Position
    {
      get
      {
        return this.position;
      }
      set
      {
        if (this.isReadOnly)
          return;
        this.position = value;
      }
    }

    public TabLeaderType LeaderType
    {
      get
      {
        return this.leaderType;
      }
      set
      {
        if (this.isReadOnly)
          return;
        this.leaderType = value;
      }
    }

    public TabAlignmentType AlignmentType
    {
      get
      {
        return this.alignmentType;
      }
      set
      {
        if (this.isReadOnly)
          return;
        this.alignmentType = value;
      }
    }

    public bool IsReadOnly
    {
      get
      {
        return this.isReadOnly;
      }
    }

    internal void MarkReadOnly(bool isReadOnly)
    {
      // Because of the OR, a stop can be made read-only but never writable again; passing false
      // leaves the state unchanged.
      this.isReadOnly |= isReadOnly;
    }

    /// <summary>
    /// Reads each attribute of the current element by index and sets the property whose name
    /// matches; unknown attributes are ignored. Values go through the property setters, so on a
    /// read-only stop they are dropped. Enum.Parse throws for a name that is not a member of the
    /// enum.
    /// </summary>
    internal void ReadAttributes(XmlReader reader)
    {
      for (int attributeCount = reader.AttributeCount, index = 0; index < attributeCount; ++index)
      {
        reader.MoveToAttribute(index);
        string name = reader.Name;
        if (name == StringTable5.Lookup(-844438873))
          this.AlignmentType = (TabAlignmentType) Enum.Parse(this.AlignmentType.GetType(), reader.Value);
        else if (name == StringTable5.Lookup(-844438861))
          this.LeaderType = (TabLeaderType) Enum.Parse(this.LeaderType.GetType(), reader.Value);
        else if (name == StringTable5.Lookup(-844454699))
          this.Position = Convert.ToInt32(reader.Value);
      }
    }
  }
}
