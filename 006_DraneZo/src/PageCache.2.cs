/*
 * Keeps five lookup lists (properties, text styles, sorts, groups and filters) that work as
 * deduplicating tables. Each Find method scans its list for a matching entry and returns its
 * position, appending a new entry when none matches. FindFilterIndex depends on the other four: it
 * turns a PriceBand and its companion values into index numbers and stores a filter record made of
 * those numbers. PrepareSegments makes a one-pass change to the laid-out segments and sets the
 * ready flag. The MemberAccessor overrides reach fields and methods by integer key, and any
 * unknown key goes to the base class.
 */
using System;
#nullable disable
internal sealed class PageCache : MemberAccessor
{
  public TaggedNodeTable nodeTable;
  /// <summary>
  /// Reset to 0 by Initialize; here it is changed only through SetNumberField or SetField under key
  /// 1289883540 and read back under the same key.
  /// </summary>
  public int primaryIndex;
  public ElementList3<object> entries;
  /// <summary>
  /// Handled like primaryIndex, but under key 867874398.
  /// </summary>
  public int secondaryIndex;
  public PropertyBag2 propertyBag;
  public string name;
  public string description;
  public ElementList3<object> properties;
  public ElementList3<object> groups;
  public ElementList3<object> textStyles;
  public ElementList3<object> filters;
  public ElementList3<object> sorts;
  public ElementList3<object> segments;
  /// <summary>
  /// Set true by PrepareSegments and also writable through SetField, so a true value does not prove
  /// PrepareSegments ran.
  /// </summary>
  public bool ready;

  /// <summary>
  /// Every field is filled by Initialize, so the Find methods can run right after construction.
  /// </summary>
  public PageCache()
  {
    Initialize(this);
  }

  /// <summary>
  /// Gives every list a fresh instance. The properties, textStyles and filters lists each start
  /// with one default entry, and sorts starts with two. Groups, segments and entries start empty.
  /// The indexes start at 0, and the node table gets its defaults straight after it is created.
  /// </summary>
  protected static void Initialize(PageCache cache)
  {
    cache.ready = false;
    cache.segments = new ElementList3<object>();
    cache.entries = new ElementList3<object>();
    cache.properties = new ElementList3<object>();
    cache.secondaryIndex = 0;
    cache.name = (string) null;
    cache.description = (string) null;
    cache.properties.Add(PriceBand.CreateDefaultEntry());
    cache.textStyles = new ElementList3<object>();
    cache.textStyles.Add(PriceBand.CreateDefaultStyle());
    cache.sorts = new ElementList3<object>();
    cache.sorts.Add((object) new ColorSpec(StringTable5.Lookup(-843739782), default (Tolerance<int>)));
    cache.sorts.Add((object) new ColorSpec(StringTable5.Lookup(-843735943), default (Tolerance<int>)));
    cache.filters = new ElementList3<object>();
    cache.filters.Add(PriceBand.CreateSerializedState());
    cache.nodeTable = new TaggedNodeTable();
    cache.nodeTable.InitializeDefaults();
    cache.groups = new ElementList3<object>();
    cache.propertyBag = new PropertyBag2();
    cache.primaryIndex = 0;
  }

  public bool GetReady() => this.ready;

  /// <summary>
  /// For every segment, each voice's items move one place down and a new flat band takes position
  /// 0. A bounding box is then placed at the front of the segment's points. Nothing here stops a
  /// second call, and a second call would repeat both insertions and the increments.
  /// </summary>
  public void PrepareSegments()
  {
    int num1 = 0;
    ElementList3<object> segments = this.segments;
    for (; num1 < segments.Count; ++num1)
    {
      LayoutSegment segment = (LayoutSegment) segments[num1];
      int num2 = 0;
      ElementList3<object> voices = segment.Voices;
      while (num2 < voices.Count)
      {
        BindingInfo binding = (BindingInfo) voices[num2];
        ++num2;
        int num3 = 0;
        ElementList3<object> items = binding.GetItems();
        for (; num3 < items.Count; ++num3)
        {
          PriceBand band = (PriceBand) items[num3];
          // Each existing band's Ordinal grows by one to follow the insert at position 0. For
          // example, ordinals 0 and 1 become 1 and 2.
          ++band.Ordinal;
        }
        PriceBand flatBand = new PriceBand();
        flatBand.IsFlat = true;
        // Inserted after the loop, so the new flat band itself is not incremented.
        binding.InsertItem(0, flatBand);
      }
      // The box is built from the segment's Right, the constant 20.0, Top and Bottom, in that
      // order.
      BoundingBox5 box = new BoundingBox5((double) segment.Right, 20.0, (double) segment.Top, (double) segment.Bottom);
      segment.Points.Insert(0, box);
    }
    this.ready = true;
  }

  public ElementList3<object> GetProperties() => this.properties;

  public ElementList3<object> GetSegments() => this.segments;

  public ElementList3<object> GetTextStyles() => this.textStyles;

  public ElementList3<object> GetFilters() => this.filters;

  public ElementList3<object> GetGroups() => this.groups;

  public ElementList3<object> GetSorts() => this.sorts;

  /// <summary>
  /// Returns the zero-based position of the first stored property that FlagTests.AreEqual finds
  /// equal to obj. If there is no match, it appends a new DataBuffer copied field by field from
  /// obj, not obj itself.
  /// </summary>
  public int FindPropertyIndex(object obj)
  {
    int num = 0;
    int index1 = 0;
    ElementList3<object> properties = this.properties;
    while (index1 < properties.Count)
    {
      object objB = properties[index1];
      ++index1;
      // num and index1 advance together, so num is the matched entry's position.
      if (FlagTests.AreEqual(objB, obj))
        return num;
      ++num;
    }
    object obj1 = (object) null;
    // Reads six fields from obj: two numbers, a string, a ColorSpec and two booleans. Each key
    // passed here is the key it is stored under in the new DataBuffer.
    double num1 = ValueConverter2.GetNumber(obj, StringTable5.Lookup(-844729154), 1280549057, true);
    string str1 = ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-844868247), 1266519994, true));
    int num2 = (int) ValueConverter2.GetNumber(obj, StringTable5.Lookup(-844747323), 69051697, true);
    ColorSpec color = (ColorSpec) ValueConverter2.GetValue(obj, StringTable5.Lookup(-844749415), 1247572323, true);
    bool flag = ValueConverter2.ToBoolean(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843736053), 706732572, true));
    bool b = ValueConverter2.ToBoolean(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843736025), 741163617, true));
    // Object keys and number keys each appear in ascending order, and each value sits at the same
    // position as its key. For example, 69051697 pairs with num2 and 1280549057 with num1.
    int[] numArray1 = new int[4]
    {
      706732572,
      741163617,
      1247572323,
      1266519994
    };
    object[] objArray1 = new object[4]
    {
      (object) flag,
      (object) b,
      (object) color,
      (object) str1
    };
    int[] numArray2 = new int[2]{ 69051697, 1280549057 };
    double[] numArray3 = new double[2]{ (double) num2, num1 };
    obj1 = (object) new DataBuffer(numArray1, objArray1, numArray2, numArray3);
    int num3 = properties.Add(obj1);
    // Add's result minus one is returned as the new entry's position, the same convention used by
    // FindSortIndex, FindTextStyleIndex and FindFilterIndex.
    return num3 - 1;
  }

  /// <summary>
  /// Looks for a sort entry by comparing GetKey() results with ==. The color is dereferenced with
  /// no null check, which is why FindFilterIndex tests for null before calling.
  /// </summary>
  public int FindSortIndex(ColorSpec color)
  {
    int num = 0;
    int index = 0;
    ElementList3<object> sorts = this.sorts;
    while (index < sorts.Count)
    {
      ColorSpec existing = (ColorSpec) sorts[index];
      ++index;
      // An existing entry whose key matches is reused, even if other parts of the two ColorSpecs
      // differ.
      if (existing.GetKey() == color.GetKey())
        return num;
      ++num;
    }
    return this.sorts.Add((object) color) - 1;
  }

  /// <summary>
  /// Two styles count as equal only when all eight named fields, each converted to a string, are
  /// equal. If none match, obj itself is appended.
  /// </summary>
  public int FindTextStyleIndex(object obj)
  {
    int index1 = 0;
    int index2 = 0;
    ElementList3<object> textStyles = this.textStyles;
    while (index2 < textStyles.Count)
    {
      object obj1 = textStyles[index2];
      ++index2;
      // The eight comparisons are joined with &&, so the first unequal field ends the test for
      // that entry.
      if (ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843736011), 986739594, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843736011), 986739594, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735867), 17776572, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735867), 17776572, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735851), 2106822613, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735851), 2106822613, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735836), 1137859591, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735836), 1137859591, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735821), 731868796, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735821), 731868796, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735932), 1910389422, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735932), 1910389422, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735915), 1306579494, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735915), 1306579494, true)) && ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj1, StringTable5.Lookup(-843735901), 337616472, true)) == ValueConverter2.ToStringValue(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843735901), 337616472, true)))
        return index1;
      ++index1;
    }
    // On a miss the stored entry is obj itself, so later lookups compare against whatever state
    // obj holds.
    return this.textStyles.Add(obj) - 1;
  }

  /// <summary>
  /// Positions here are one-based: the first group is 1. This keeps 0 free for FindFilterIndex to
  /// mean a band with no active style. On a miss, Add's result is returned without subtracting one.
  /// </summary>
  public int FindGroupIndex(Checks checks)
  {
    // Starting at 1 means a match on the second stored group returns 2.
    int num = 1;
    int index = 0;
    ElementList3<object> groups = this.groups;
    while (index < groups.Count)
    {
      Checks existing = (Checks) groups[index];
      ++index;
      if (existing.Key == checks.Key)
        return num;
      ++num;
    }
    return this.groups.Add((object) checks);
  }

  /// <summary>
  /// Turns its inputs into five index numbers, a flag and two alignments, then returns the
  /// zero-based position of a filter holding exactly those values. If none exists, it appends a new
  /// one. The lookups run before the scan and may append to the property, text style, sort or group
  /// lists even when an existing filter is then found.
  /// </summary>
  public int FindFilterIndex(
    object obj,
    PriceBand band,
    bool x,
    Alignment6 firstAlignment,
    Alignment6 secondAlignment,
    ColorSpec color)
  {
    object objB = band.SerializeState();
    bool hasLeftMark = band.HasLeftMark;
    int num1 = 0;
    int index1;
    // A null obj skips FindPropertyIndex and takes index 0, so nothing is appended to properties.
    if (obj == null)
    {
      num1 = 0;
    }
    else
    {
      num1 = this.FindPropertyIndex(obj);
    }
    // The text style index is always resolved, using the band's serialized state rather than the
    // band itself.
    int num2 = this.FindTextStyleIndex(objB);
    int num3 = 0;
    if (color != null)
    {
      num3 = this.FindSortIndex(color);
    }
    int num4 = 0;
    index1 = 0;
    // The mark becomes a position value of 2 when present and 0 when absent.
    if (hasLeftMark)
      index1 = 2;
    int num5 = 0;
    // Only an active style gets a group index. A missing or inactive one stays 0, a value
    // FindGroupIndex never returns.
    if (band.Style != null && band.Style.IsActive)
    {
      num5 = this.FindGroupIndex(band.Style);
    }
    int index5 = 0;
    ElementList3<object> filters = this.filters;
    // A filter matches only when all eight stored values agree. The numbers are compared after an
    // int cast, and x is compared as a boolean.
    while (index5 < filters.Count)
    {
      object objA = filters[index5];
      ++index5;
      // The two alignments are compared with == on object operands, which in C# means by
      // reference.
      if ((int) ValueConverter2.GetNumber(objA, StringTable5.Lookup(-843735887), 197336739, true) == num1 && (int) ValueConverter2.GetNumber(objA, StringTable5.Lookup(-843735743), 784334438, true) == num2 && ValueConverter2.ToBoolean(ValueConverter2.GetValue(objA, StringTable5.Lookup(-843735713), 553284340, true)) == x && (int) ValueConverter2.GetNumber(objA, StringTable5.Lookup(-843735710), 1533054011, true) == num5 && (int) ValueConverter2.GetNumber(objA, StringTable5.Lookup(-843735696), 1636532260, true) == num3 && (int) ValueConverter2.GetNumber(objA, StringTable5.Lookup(-843735798), 1955610050, true) == index1 && ValueConverter2.GetValue(objA, StringTable5.Lookup(-844175061), 345866559, true) == (object) firstAlignment && ValueConverter2.GetValue(objA, StringTable5.Lookup(-844174911), 725387117, true) == (object) secondAlignment)
        return num4;
      ++num4;
    }
    ElementList3<object> filters1 = this.filters;
    // As in FindPropertyIndex, the keys are ascending and each value sits at its key's position.
    // The number keys are the same ones the scan above reads, for example 1955610050 for the mark
    // position.
    int[] numArray1 = new int[6]
    {
      345866559,
      553284340,
      725387117,
      1372334274,
      1842566773,
      1959331973
    };
    object[] objArray1 = new object[6]
    {
      (object) firstAlignment,
      (object) x,
      (object) secondAlignment,
      obj,
      (object) color,
      objB
    };
    int[] numArray2 = new int[5]
    {
      197336739,
      784334438,
      1533054011,
      1636532260,
      1955610050
    };
    double[] numArray3 = new double[5]
    {
      (double) num1,
      (double) num2,
      (double) num5,
      (double) num3,
      (double) index1
    };
    DataBuffer obj1 = new DataBuffer(numArray1, objArray1, numArray2, numArray3);
    int num6 = filters1.Add((object) obj1);
    return num6 - 1;
  }

  /// <summary>
  /// Stores numeric writes for the two index keys with an int cast, so 2.9 is stored as 2, and
  /// returns the value as passed. Other keys go to the base class.
  /// </summary>
  public override double SetNumberField(
    string text,
    int num,
    double num2,
    bool x)
  {
    switch (num)
    {
      case 867874398:
        this.secondaryIndex = (int) num2;
        return num2;
      case 1289883540:
        this.primaryIndex = (int) num2;
        return num2;
      default:
        return base.SetNumberField(text, num, num2, x);
    }
  }

  /// <summary>
  /// Assigns the field selected by key i and returns obj unchanged; unknown keys go to the base
  /// class. List fields are unwrapped from IAttributeMap2, and scalars pass through
  /// ValueConverter2.
  /// </summary>
  public override object SetField(string str1, int i, object obj, bool z)
  {
    switch (i)
    {
      case 214458724:
        // The cast to IAttributeMap2 throws InvalidCastException if obj is of another type.
        this.filters = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 287142974:
        this.sorts = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 787958185:
        this.ready = ValueConverter2.ToBoolean(obj);
        return obj;
      case 867874398:
        this.secondaryIndex = ValueConverter2.ToInt32(obj);
        return obj;
      case 1043934258:
        this.description = ValueConverter2.ToStringValue(obj);
        return obj;
      case 1167407163:
        // The node table and property bag are stored by plain cast, with no conversion.
        this.nodeTable = (TaggedNodeTable) obj;
        return obj;
      case 1222649481:
        this.segments = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 1244036433:
        this.properties = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 1289883540:
        this.primaryIndex = ValueConverter2.ToInt32(obj);
        return obj;
      case 1350212388:
        this.entries = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 1523855923:
        this.name = ValueConverter2.ToStringValue(obj);
        return obj;
      case 1593948455:
        this.propertyBag = (PropertyBag2) obj;
        return obj;
      case 1930174510:
        this.textStyles = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      case 2131042266:
        this.groups = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) obj);
        return obj;
      default:
        return base.SetField(str1, i, obj, z);
    }
  }

  /// <summary>
  /// Every key SetField writes can be read back here as the same field. Six further keys return
  /// lists through their Get methods; these keys are read-only, since SetField does not handle
  /// them. The PropertyAccessor keys are the same thirteen that InvokeMethod dispatches. The x, y
  /// and z flags are only passed on to the base class.
  /// </summary>
  public override object GetField(
    string text,
    int num,
    bool x,
    bool y,
    bool z)
  {
    switch (num)
    {
      // Returns the same list as key 214458724, through GetFilters.
      case 58287492:
        return this.GetFilters();
      case 207523043:
        // Returns a new accessor bound to this instance, holding a looked-up name and the same
        // key. That key also selects FindTextStyleIndex in InvokeMethod.
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735594), 207523043);
      case 214458724:
        return (object) this.filters;
      case 264234905:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735769), 264234905);
      case 287142974:
        return (object) this.sorts;
      case 372330089:
        return this.GetSegments();
      case 409129426:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735513), 409129426);
      case 465501702:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735677), 465501702);
      case 472624768:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735426), 472624768);
      case 600705507:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735745), 600705507);
      case 605646673:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735632), 605646673);
      case 723013726:
        return this.GetSorts();
      case 787958185:
        return (object) this.ready;
      case 867874398:
        return (object) this.secondaryIndex;
      case 868554830:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735572), 868554830);
      case 919407034:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735540), 919407034);
      case 991849550:
        return this.GetTextStyles();
      case 1043934258:
        return (object) this.description;
      case 1069373655:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735451), 1069373655);
      case 1087865201:
        return this.GetProperties();
      case 1167407163:
        return (object) this.nodeTable;
      case 1222649481:
        return (object) this.segments;
      case 1233302887:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735653), 1233302887);
      case 1244036433:
        return (object) this.properties;
      case 1289883540:
        return (object) this.primaryIndex;
      case 1350212388:
        return (object) this.entries;
      case 1523855923:
        return (object) this.name;
      case 1593948455:
        return (object) this.propertyBag;
      case 1634356281:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735494), 1634356281);
      case 1664595898:
        return this.GetGroups();
      case 1930174510:
        return (object) this.textStyles;
      case 2037312973:
        return (object) new PropertyAccessor(this, StringTable5.Lookup(-843735478), 2037312973);
      case 2131042266:
        return (object) this.groups;
      default:
        return base.GetField(text, num, x, y, z);
    }
  }

  /// <summary>
  /// Reads the two index fields as doubles, the reverse of SetNumberField.
  /// </summary>
  public override double GetNumberField(string text, int num, bool x, bool y)
  {
    switch (num)
    {
      case 867874398:
        return (double) this.secondaryIndex;
      case 1289883540:
        return (double) this.primaryIndex;
      default:
        return base.GetNumberField(text, num, x, y);
    }
  }

  /// <summary>
  /// Runs the method selected by key i, casting the arguments from objs by position. A shorter
  /// array raises IndexOutOfRangeException, and arguments of the wrong type raise
  /// InvalidCastException.
  /// </summary>
  public override object InvokeMethod(string str1, int i, object[] objs)
  {
    switch (i)
    {
      case 207523043:
        return (object) this.FindTextStyleIndex(objs[0]);
      case 264234905:
        // FindFilterIndex needs all six arguments, in the order of its parameters.
        return (object) this.FindFilterIndex(objs[0], (PriceBand) objs[1], ValueConverter2.ToBoolean(objs[2]), (Alignment6) objs[3], (Alignment6) objs[4], (ColorSpec) objs[5]);
      case 409129426:
        // PrepareSegments returns nothing, so null is handed back.
        this.PrepareSegments();
        return (object) null;
      case 465501702:
        return (object) this.FindPropertyIndex(objs[0]);
      case 472624768:
        return (object) this.GetSegments();
      case 600705507:
        return (object) this.FindGroupIndex((Checks) objs[0]);
      case 605646673:
        return (object) this.GetGroups();
      case 868554830:
        return (object) this.FindSortIndex((ColorSpec) objs[0]);
      case 919407034:
        return (object) this.GetProperties();
      case 1069373655:
        return (object) this.GetTextStyles();
      case 1233302887:
        return (object) this.GetSorts();
      case 1634356281:
        return (object) this.GetReady();
      case 2037312973:
        return (object) this.GetFilters();
      default:
        return base.InvokeMethod(str1, i, objs);
    }
  }

  /// <summary>
  /// Adds twenty names from StringTable5, then lets the base class append its own.
  /// </summary>
  public override void ListProperties(ElementList3<string> list)
  {
    list.Add(StringTable5.Lookup(-843735331));
    list.Add(StringTable5.Lookup(-843735311));
    list.Add(StringTable5.Lookup(-843735421));
    list.Add(StringTable5.Lookup(-843735396));
    list.Add(StringTable5.Lookup(-843735381));
    list.Add(StringTable5.Lookup(-843735368));
    list.Add(StringTable5.Lookup(-843735210));
    list.Add(StringTable5.Lookup(-843735195));
    list.Add(StringTable5.Lookup(-843735295));
    list.Add(StringTable5.Lookup(-843735261));
    list.Add(StringTable5.Lookup(-843735237));
    list.Add(StringTable5.Lookup(-844731467));
    list.Add(StringTable5.Lookup(-843735093));
    list.Add(StringTable5.Lookup(-843735078));
    list.Add(StringTable5.Lookup(-843735060));
    list.Add(StringTable5.Lookup(-843735163));
    list.Add(StringTable5.Lookup(-843735140));
    list.Add(StringTable5.Lookup(-843735125));
    list.Add(StringTable5.Lookup(-843735111));
    list.Add(StringTable5.Lookup(-843737002));
    // Calling the base last places these twenty names ahead of the inherited ones.
    base.ListProperties(list);
  }
}
