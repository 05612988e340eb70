/*
 * Groups Block objects into one rectangle and exposes the group's numeric, flag and child fields
 * through key-based get, set and invoke dispatch. A group is made either around an optional first
 * block by the constructor, or from a loose data object by FromSource, which marks it imported.
 * ExpandExtent is the only member shown that adds children. It merges the block's edges into the
 * group's and, until a segment with letters has been found, scans the block's segments to set the
 * boundary flags. Each integer key maps to the same field in SetNumberField, GetNumberField, the
 * object setter and GetField.
 */
using System;
#nullable disable
internal sealed class ExtentGroup : RangeNode3
{
  /// <summary>
  /// Multiplier applied to Length to get the default Spacing in InitializeGroup, so 11.0 * 1.2
  /// gives 13.2.
  /// </summary>
  public static double ScaleFactor;
  public static double BaseSize;
  /// <summary>
  /// Spacing given to groups built by FromSource in place of the Length-derived value.
  /// </summary>
  public static double FallbackSize;
  public double Weight;
  public double Offset;
  public double Ratio;
  public double Length;
  public string Label;
  public double Spacing;
  /// <summary>
  /// True only for groups built by FromSource or set through the object setter.
  /// </summary>
  public bool IsImported;
  public double Minimum2;
  public double Maximum2;
  public Alignment6 Alignment;
  /// <summary>
  /// Holds the Block objects added by ExpandExtent, in insertion order; the child accessors cast
  /// entries back to Block.
  /// </summary>
  public ElementList3<object> Children;
  /// <summary>
  /// Set once an added block has a segment with letters; from then on ExpandExtent stops scanning
  /// segments.
  /// </summary>
  public bool HasBoundary;
  /// <summary>
  /// Set when the first segment with letters that was found also has digits.
  /// </summary>
  public bool EndsInBoundary;
  public bool IsLocked;
  /// <summary>
  /// Starts null and is assigned only through the object setter.
  /// </summary>
  public ExtentGroup Parent;

  static ExtentGroup()
  {
    ExtentGroup.ScaleFactor = 1.2;
    ExtentGroup.BaseSize = 11.0;
    ExtentGroup.FallbackSize = 12.0;
  }

  public ExtentGroup(Block block, PriceBand source) : base(default(BaseArgs)) => ExtentGroup.InitializeGroup(this, block, source);

  /// <summary>
  /// Shared initializer behind the constructor. It resets the instance fields and then, when a
  /// block is given, copies the block's four edges before calling ExpandExtent. Because of this,
  /// the Math.Min and Math.Max merge starts from the block's own edges, and the block becomes the
  /// first child.
  /// </summary>
  protected static void InitializeGroup(ExtentGroup group, Block block, PriceBand source)
  {
    RangeNode3.Initialize(group);
    group.Weight = 0.0;
    group.Offset = 0.0;
    group.Ratio = 0.0;
    group.Minimum2 = 0.0;
    group.Maximum2 = 0.0;
    group.HasBoundary = false;
    group.EndsInBoundary = false;
    group.Children = new ElementList3<object>();
    group.Alignment = Alignment6.None2;
    group.IsLocked = false;
    group.Length = 11.0;
    group.Label = StringTable5.Lookup(-844734844);
    // Derived from the Length just set: 11.0 * 1.2 = 13.2.
    group.Spacing = group.Length * ExtentGroup.ScaleFactor;
    group.Parent = (ExtentGroup) null;
    if (block != null)
    {
      group.Right = block.Right;
      group.Left = block.Left;
      group.Top = block.Top;
      group.Bottom = block.Bottom;
      group.ExpandExtent(block);
    }
    group.IsImported = false;
    // A null source leaves Info untouched here.
    if (source == null)
      return;
    group.Info = source;
  }

  public static ExtentGroup FromSource(PriceBand source, object data)
  {
    ExtentGroup group = new ExtentGroup((Block) null, (PriceBand) null);
    group.Length = Convert.ToDouble(ValueConverter2.cpzd(data, StringTable5.Lookup(-844729154), 1280549057, true));
    group.Label = ValueConverter2.cpzx(ValueConverter2.cpzc(data, StringTable5.Lookup(-844868247), 1266519994, true));
    group.Spacing = ExtentGroup.FallbackSize;
    group.Info = source;
    group.IsImported = true;
    return group;
  }

  /// <summary>
  /// Returns the earliest added child, or null when none were added; an entry that is not a Block,
  /// placed through the Children setter, fails the cast.
  /// </summary>
  public Block GetFirstChild()
  {
    if (this.Children.eviz > 0)
      return (Block) this.Children[0];
    return (Block) null;
  }

  /// <summary>
  /// Merges a block into the group and appends it as a child. Right and Bottom take the smaller of
  /// the two values, while Top and Left take the larger. For example, Right 100 with block.Right 80
  /// gives 80, and Top 40 with block.Top 55 gives 55.
  /// </summary>
  public void ExpandExtent(Block block)
  {
    this.Right = Math.Min((double) this.Right, (double) block.Right);
    this.Bottom = Math.Min((double) this.Bottom, (double) block.Bottom);
    this.Top = Math.Max((double) this.Top, (double) block.Top);
    this.Left = Math.Max((double) this.Left, (double) block.Left);
    this.Children.Add((object) block);
    // Boundary detection runs only until one segment with letters has been seen on any block.
    if (this.HasBoundary)
      return;
    ElementList3<object> segments = block.eool;
    for (int index = 0; index < segments.eviz; ++index)
    {
      SegmentNode segment = (SegmentNode) segments[index];
      // Only the first segment with letters decides: it sets HasBoundary, and also EndsInBoundary
      // when that segment has digits too; either way the scan stops.
      if (segment.HasLetters)
      {
        this.HasBoundary = true;
        if (!segment.HasDigits)
          break;
        this.EndsInBoundary = true;
        return;
      }
    }
  }

  /// <summary>
  /// Returns the most recently added child at index eviz - 1, or null when empty.
  /// </summary>
  public Block GetLastChild()
  {
    if (this.Children.eviz > 0)
      return (Block) this.Children[this.Children.eviz - 1];
    return (Block) null;
  }

  /// <summary>
  /// Numeric setter for the seven double fields. It stores the value and returns it unchanged, and
  /// it passes unknown keys to the base class.
  /// </summary>
  public override double SetNumberField(
    string name,
    int key,
    double value,
    bool flag)
  {
    switch (key)
    {
      case 511309594:
        this.Spacing = value;
        return value;
      case 886460482:
        this.Weight = value;
        return value;
      case 968150003:
        this.Minimum2 = value;
        return value;
      case 1433293753:
        this.Offset = value;
        return value;
      case 1483441137:
        this.Length = value;
        return value;
      case 1638560072:
        this.Maximum2 = value;
        return value;
      case 1924114352:
        this.Ratio = value;
        return value;
      default:
        return base.SetNumberField(name, key, value, flag);
    }
  }

  /// <summary>
  /// Object-typed setter for every field, including the seven numeric ones that SetNumberField also
  /// handles. Values are converted through ValueConverter2 helpers, but Parent, Alignment and
  /// Children are cast, so a value of the wrong type throws InvalidCastException, and unboxing null
  /// for Alignment also throws. The method returns the original object, not the converted one.
  /// </summary>
  public override object __nccbf0bf152ed9c36c4ffae95(
    string name,
    int key,
    object value,
    bool flag)
  {
    switch (key)
    {
      case 109200407:
        this.Parent = (ExtentGroup) value;
        return value;
      case 259006278:
        this.EndsInBoundary = ValueConverter2.cqac(value);
        return value;
      case 345866559:
        this.Alignment = (Alignment6) value;
        return value;
      case 511309594:
        this.Spacing = (double) ValueConverter2.cpzk(value);
        return value;
      case 801263090:
        this.Children = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
        return value;
      case 849411532:
        this.IsLocked = ValueConverter2.cqac(value);
        return value;
      case 886460482:
        this.Weight = (double) ValueConverter2.cpzk(value);
        return value;
      case 968150003:
        this.Minimum2 = (double) ValueConverter2.cpzk(value);
        return value;
      case 1427592571:
        this.Label = ValueConverter2.cpzx(value);
        return value;
      case 1433293753:
        this.Offset = (double) ValueConverter2.cpzk(value);
        return value;
      case 1483441137:
        this.Length = (double) ValueConverter2.cpzk(value);
        return value;
      case 1504773667:
        this.IsImported = ValueConverter2.cqac(value);
        return value;
      case 1638560072:
        this.Maximum2 = (double) ValueConverter2.cpzk(value);
        return value;
      case 1876052816:
        this.HasBoundary = ValueConverter2.cqac(value);
        return value;
      case 1924114352:
        this.Ratio = (double) ValueConverter2.cpzk(value);
        return value;
      default:
        return base.__nccbf0bf152ed9c36c4ffae95(name, key, value, flag);
    }
  }

  /// <summary>
  /// Reads a field by key. Keys 141139825 and 1951581143 compute the first and last child on each
  /// read. The three PropertyAccessor keys are the same keys InvokeMethod dispatches on, and they
  /// return an accessor bound to this group rather than a value. Unknown keys go to the base class.
  /// </summary>
  public override object GetField(
    string name,
    int key,
    bool flag1,
    bool flag2,
    bool flag3)
  {
    switch (key)
    {
      case 109200407:
        return (object) this.Parent;
      case 141139825:
        return (object) this.GetFirstChild();
      case 249146056:
        return (object) new PropertyAccessor((object) this, StringTable5.Lookup(-843731579), 249146056);
      case 259006278:
        return (object) this.EndsInBoundary;
      case 345866559:
        return (object) this.Alignment;
      case 511309594:
        return (object) this.Spacing;
      case 801263090:
        return (object) this.Children;
      case 849411532:
        return (object) this.IsLocked;
      case 886460482:
        return (object) this.Weight;
      case 968150003:
        return (object) this.Minimum2;
      case 1427592571:
        return (object) this.Label;
      case 1433293753:
        return (object) this.Offset;
      case 1483441137:
        return (object) this.Length;
      case 1504773667:
        return (object) this.IsImported;
      case 1638560072:
        return (object) this.Maximum2;
      case 1876052816:
        return (object) this.HasBoundary;
      case 1924114352:
        return (object) this.Ratio;
      case 1951581143:
        return (object) this.GetLastChild();
      case 2029105248:
        return (object) new PropertyAccessor((object) this, StringTable5.Lookup(-843731490), 2029105248);
      case 2081071746:
        return (object) new PropertyAccessor((object) this, StringTable5.Lookup(-843731465), 2081071746);
      default:
        return base.GetField(name, key, flag1, flag2, flag3);
    }
  }

  /// <summary>
  /// Returns the seven double fields directly as doubles, without the boxing GetField applies.
  /// </summary>
  public override double GetNumberField(string name, int key, bool flag1, bool flag2)
  {
    switch (key)
    {
      case 511309594:
        return this.Spacing;
      case 886460482:
        return this.Weight;
      case 968150003:
        return this.Minimum2;
      case 1433293753:
        return this.Offset;
      case 1483441137:
        return this.Length;
      case 1638560072:
        return this.Maximum2;
      case 1924114352:
        return this.Ratio;
      default:
        return base.GetNumberField(name, key, flag1, flag2);
    }
  }

  /// <summary>
  /// Calls a member by key. The ExpandExtent key takes its block from args[0], so args needs at
  /// least one element that casts to Block; that call returns null.
  /// </summary>
  public override object InvokeMethod(string name, int key, object[] args)
  {
    switch (key)
    {
      case 249146056:
        return (object) this.GetFirstChild();
      case 2029105248:
        return (object) this.GetLastChild();
      case 2081071746:
        this.ExpandExtent((Block) args[0]);
        return (object) null;
      default:
        return base.InvokeMethod(name, key, args);
    }
  }

  /// <summary>
  /// Adds this class's 17 property names ahead of the names the base class appends.
  /// </summary>
  public override void ListProperties(ElementList3<string> names)
  {
    names.Add(StringTable5.Lookup(-843731555));
    names.Add(StringTable5.Lookup(-843731531));
    names.Add(StringTable5.Lookup(-843733387));
    names.Add(StringTable5.Lookup(-843733499));
    names.Add(StringTable5.Lookup(-843731376));
    names.Add(StringTable5.Lookup(-844175061));
    names.Add(StringTable5.Lookup(-843731360));
    names.Add(StringTable5.Lookup(-843731330));
    names.Add(StringTable5.Lookup(-843737587));
    names.Add(StringTable5.Lookup(-843731443));
    names.Add(StringTable5.Lookup(-843731421));
    names.Add(StringTable5.Lookup(-843731408));
    names.Add(StringTable5.Lookup(-843731252));
    names.Add(StringTable5.Lookup(-843731226));
    names.Add(StringTable5.Lookup(-843731216));
    names.Add(StringTable5.Lookup(-843731318));
    names.Add(StringTable5.Lookup(-843731289));
    base.ListProperties(names);
  }
}
