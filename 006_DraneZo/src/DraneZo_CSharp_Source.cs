/*
 * Exposes document-model objects to a scripting engine in three ways, and also converts pixel
 * data. Method mappers (NodeListBinder, ElementMethodDispatcher) register member names in aajj and
 * then dispatch each call in InvokeMember by comparing the requested name against the same
 * resource strings. Property groups register getter and setter lambdas that return null for absent
 * objects and otherwise wrap them through CollectionWrapperFactory. Descriptor binders only
 * declare attribute names and read/write flags for a target type. The pixel classes expand 15-bit
 * pixels to three bytes, and build per-byte lookup rows for packed palette indices.
 */
using System;
partial class NodeListBinder : MethodMapperBase
{
  /// <summary>
  /// Runs once per type, before any instance can call TargetType, so ObjectType is already set when
  /// dispatch needs it.
  /// </summary>
  static NodeListBinder()
  {
    ObjectType = typeof(DomNode2);
  }

  /// <summary>
  /// Registers five callable members through elrr and one read-only attribute through elrs; each
  /// callable name has a matching branch in InvokeMember, so adding a name here needs a branch
  /// there too.
  /// </summary>
  public override void aajj()
  {
    elrr(ResourceStrings.yfi(990705557));
    elrr(ResourceStrings.yfi(990251904));
    elrr(ResourceStrings.yfi(990479787));
    elrr(ResourceStrings.yfi(990689565));
    elrr(ResourceStrings.yfi(990690886));
    elrs(ResourceStrings.yfi(990444809), AttributeFlags.ReadOnly);
  }

  [System.Runtime.CompilerServices.SpecialName] public override Type TargetType()
  {
    return ObjectType;
  }

  /// <summary>
  /// Unwraps the script target with aalw and casts it, so a target of another type throws
  /// InvalidCastException. Names are then tested one after another. Arguments are unwrapped with
  /// ajoz or caju and cast, and a missing argument throws IndexOutOfRangeException. Void operations
  /// return cqmo().
  /// </summary>
  protected override AttributeNode InvokeMember(string a, AttributeNode b, AttributeNode[] c)
  {
    DomNode2 d = (DomNode2) b.aalw();
    if (a == ResourceStrings.yfi(990705557))
    {
      d.djlm((ObjectReference) c[0].ajoz());
      return cqmo();
    }
    if (a == ResourceStrings.yfi(990251904))
    {
      d.djln((ObjectReference) c[0].ajoz(), (ObjectReference) c[1].ajoz());
      return cqmo();
    }
    if (a == ResourceStrings.yfi(990479787))
    {
      ObjectReference e = d.djlo(c[0].caju());
      // A null lookup result is returned as cqmo(), the same value the void operations return,
      // instead of being wrapped.
      if (e == null)
      {
        return cqmo();
      }
      // Wrapping with the runtime type from GetType, not the declared ObjectReference, lets script
      // reach the members of the concrete subtype.
      return cqms(e, e.GetType());
    }
    if (a == ResourceStrings.yfi(990689565))
    {
      ObjectReference f = d.djlp(c[0].ToString());
      if (f == null)
      {
        return cqmo();
      }
      return cqms(f, f.GetType());
    }
    if (a == ResourceStrings.yfi(990690886))
    {
      d.djlr((ObjectReference) c[0].ajoz());
      return cqmo();
    }
    if (a == ResourceStrings.yfi(990849540))
    {
      return cqmv(d.djll());
    }
    // Any name not matched above ends here, so a registered name without a branch fails at call
    // time, not at registration.
    throw new LookupException(ResourceStrings.yfi(990261487));
  }
}

partial class CollectionTypeBinder : ElementDescriptorBase
{
  static CollectionTypeBinder()
  {
    WbType = typeof(wbl);
  }

  /// <summary>
  /// Returns the same base type as WindowTypeBinder and FormatBinder.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName] protected override Type BaseType()
  {
    return ElementSupport.dlbi;
  }

  /// <summary>
  /// Both attribute names are also declared by WindowTypeBinder and FormatBinder.
  /// </summary>
  public override void aajj()
  {
    elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName] public override Type TargetType()
  {
    return WbType;
  }
}

class TreeWalkerBindings : StylePropertyGroupBase<nic>
{
  /// <summary>
  /// Every node-valued getter follows one pattern: read the property, return null when it is null,
  /// otherwise wrap it with CollectionWrapperFactory.eyxp using eeiq() and return eyxn() of the
  /// wrapper.
  /// </summary>
  protected override void RegisterBindings(PropertyCollectionBase<nic>.PropertyRegistrar a)
  {
    a.elgc(ResourceStrings.yfi(990677350), ValueKind.ReadOnly, new PropertyGetter<nic, CssValue>((nic k) =>
      {
        FormInfo c = k.ReferenceNode;
        if (c == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(c, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990677330), ValueKind.ReadOnly, new PropertyGetter<nic, CssValue>((nic k) =>
      {
        nic l = k;
        // Plain values are boxed and passed to elfy, not wrapped like nodes.
        return elfy((object) l.PointerBeforeReferenceNode);
      }), null);
    a.elgc(ResourceStrings.yfi(990392812), ValueKind.ReadOnly, new PropertyGetter<nic, CssValue>((nic k) =>
      {
        FormInfo c = k.Root;
        if (c == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(c, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990677427), ValueKind.ReadOnly, new PropertyGetter<nic, CssValue>((nic k) =>
      {
        nic l = k;
        return elfy((object) l.WhatToShow);
      }), null);
    a.elgc(ResourceStrings.yfi(990439232), ValueKind.ReadOnly, new PropertyGetter<nic, CssValue>((nic k) =>
      {
        // Filter is cast with as, so a filter that is not a FormInfo reaches script as null, just
        // like a missing filter.
        FormInfo c = k.Filter as FormInfo;
        if (c == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(c, eeiq()).eyxn();
      }), null);
    // Registered with elgb as a callable member; the argument array b is ignored, and a null
    // result from cani means no node was found, which script sees as null.
    a.elgb(ResourceStrings.yfi(990677420), (nic k, CssValue[] b) =>
      {
        nic l = k;
        FormInfo c = l.cani();
        if (c == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(c, eeiq()).eyxn();
      });
    a.elgb(ResourceStrings.yfi(990677395), (nic k, CssValue[] b) =>
      {
        nic l = k;
        FormInfo c = l.canh();
        if (c == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(c, eeiq()).eyxn();
      });
    // Wrapped in a PropertySetter, so this member only runs dfyp for its side effect and returns
    // nothing to script.
    a.elgb(ResourceStrings.yfi(990677390), new PropertySetter<nic, CssValue[]>((nic k, CssValue[] b) =>
      {
        nic l = k;
        l.dfyp();
      }));
  }

  [System.Runtime.CompilerServices.SpecialName] public override string BindingName()
  {
    return ResourceStrings.yfi(990677259);
  }
}

class ShortValueBindings : StylePropertyGroupBase<gyn>
{
  [System.Runtime.CompilerServices.SpecialName] public override string BindingName()
  {
    return ResourceStrings.yfi(990677289);
  }

  protected override void RegisterBindings(PropertyCollectionBase<gyn>.PropertyRegistrar a)
  {
    // Takes its only argument from c[0]: a call without arguments throws IndexOutOfRangeException,
    // and a non-DomNode3 argument throws InvalidCastException. The short result is boxed for elfy.
    a.elgb(ResourceStrings.yfi(990677274), (gyn b, CssValue[] c) =>
      {
        DomNode3 node = (DomNode3) c[0].aalw();
        short d = b.zvu(node);
        return elfy((object) d);
      });
  }
}

class AreaBindings : StylePropertyGroupBase<wiy>
{
  [System.Runtime.CompilerServices.SpecialName] public override string SecondaryName()
  {
    return ResourceStrings.yfi(990676689);
  }

  protected override void RegisterBindings(PropertyCollectionBase<wiy>.PropertyRegistrar a)
  {
    // All five geometry properties are read-only and null-checked; none has a setter, so script
    // assignments cannot reach the wiy object through these bindings.
    a.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadOnly, new PropertyGetter<wiy, CssValue>((wiy node) =>
      {
        FormInfo b = node.X;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadOnly, new PropertyGetter<wiy, CssValue>((wiy node) =>
      {
        FormInfo b = node.Y;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadOnly, new PropertyGetter<wiy, CssValue>((wiy node) =>
      {
        FormInfo b = node.Width;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadOnly, new PropertyGetter<wiy, CssValue>((wiy node) =>
      {
        FormInfo b = node.Height;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
    a.elgc(ResourceStrings.yfi(990479774), ValueKind.ReadOnly, new PropertyGetter<wiy, CssValue>((wiy node) =>
      {
        FormInfo b = node.Href;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
  }

  [System.Runtime.CompilerServices.SpecialName] public override string BindingName()
  {
    return ResourceStrings.yfi(990706007);
  }
}

class Rgb555Converter : ByteTransformBase
{
  /// <summary>
  /// a holds 2-byte pixels starting at offset b, with rows RowStride bytes apart. The block is d
  /// pixels wide and e rows high. Output goes to f starting at g, with rows h bytes apart and three
  /// bytes per pixel, so h must be at least 3*d to keep rows from overlapping.
  /// </summary>
  protected override void ConvertBlock(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
  {
    int k;
    int i;
    int j;
    int l;
    int m;
    int n;
    int p;
    int q;
    int r;
    for (j = 0; j < e; j = j + 1)
    {
      m = b + RowStride * j;
      // Each output row restarts at j*h+g; within a row i only advances, by three per pixel.
      i = j * h + g;
      for (k = 0; k < d; k = k + 1)
      {
        n = k * 2;
        // Little-endian: the low byte comes first. Bit 15 is never masked in, so it has no effect
        // on the output.
        l = a[m + n] | a[m + n + 1] << 8;
        // The factor is 255/31, so a 5-bit field 0..31 scales to 0..255, and the added 0.5 rounds
        // to nearest before truncation. Example: 31 gives 255.0+0.5, so 255; 16 gives 131.61+0.5,
        // so 132; 0 stays 0.
        p = (int) (8.225806451612904 * ((l & 0x7C00) >> 10) + 0.5);
        q = (int) (8.225806451612904 * ((l & 0x3E0) >> 5) + 0.5);
        r = (int) (8.225806451612904 * (l & 0x1F) + 0.5);
        // Bytes are written from the lowest field to the highest, the reverse of their bit order
        // in the pixel.
        f[i++] = (byte) r;
        f[i++] = (byte) q;
        f[i++] = (byte) p;
      }
    }
  }
}

class PathPointBindings : StylePropertyGroupBase<mom>
{
  protected override void RegisterBindings(PropertyCollectionBase<mom>.PropertyRegistrar a)
  {
    // Each of the six coordinates is read-write. Getters box the float for elfy. Setters convert
    // whatever ajoz returns with Convert.ChangeType, so numeric strings parse with the current
    // culture, non-numeric strings throw FormatException, and a null value throws
    // InvalidCastException because float is a value type.
    a.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom b = k;
        return elfy((object) b.X);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom c = k;
        c.X = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
    a.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom a2 = k;
        return elfy((object) a2.Y);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom a2 = k;
        a2.Y = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
    a.elgc(ResourceStrings.yfi(990679284), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom b = k;
        return elfy((object) b.X1);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom a2 = k;
        a2.X1 = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
    a.elgc(ResourceStrings.yfi(990679293), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom b = k;
        return elfy((object) b.Y1);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom a2 = k;
        a2.Y1 = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
    a.elgc(ResourceStrings.yfi(990425726), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom b = k;
        return elfy((object) b.X2);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom a2 = k;
        a2.X2 = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
    a.elgc(ResourceStrings.yfi(990679270), ValueKind.ReadWrite, new PropertyGetter<mom, CssValue>((mom k) =>
      {
        mom b = k;
        return elfy((object) b.Y2);
      }), new PropertySetter<mom, CssValue>((mom k, CssValue b) =>
      {
        mom a2 = k;
        a2.Y2 = (float) System.Convert.ChangeType(b.ajoz(), typeof(float));
      }));
  }

  [System.Runtime.CompilerServices.SpecialName] public override string BindingName()
  {
    return ResourceStrings.yfi(990701583);
  }

  [System.Runtime.CompilerServices.SpecialName] public override string SecondaryName()
  {
    return ResourceStrings.yfi(990702064);
  }
}

class RuleBindings : StylePropertyGroupBase<osn>
{
  protected override void RegisterBindings(PropertyCollectionBase<osn>.PropertyRegistrar a)
  {
    a.elgc(ResourceStrings.yfi(990597508), ValueKind.ReadWrite, new PropertyGetter<osn, CssValue>((osn k) =>
      {
        osn b = k;
        return elfy(b.SelectorText);
      }), new PropertySetter<osn, CssValue>((osn k, CssValue b) =>
      {
        osn c = k;
        // Convert.ChangeType to string turns numbers and other IConvertible values into text, and
        // passes a null value through as null.
        c.SelectorText = (string) System.Convert.ChangeType(b.ajoz(), typeof(string));
      }));
    a.elgc(ResourceStrings.yfi(990416438), ValueKind.ReadOnly, new PropertyGetter<osn, CssValue>((osn k) =>
      {
        // Style is cast with as, so a style object that is not a FormInfo is reported to script as
        // null.
        FormInfo b = k.Style as FormInfo;
        if (b == null)
        {
          return null;
        }
        return CollectionWrapperFactory.eyxp(b, eeiq()).eyxn();
      }), null);
  }

  [System.Runtime.CompilerServices.SpecialName] public override string BindingName()
  {
    return ResourceStrings.yfi(990597546);
  }

  [System.Runtime.CompilerServices.SpecialName] public override string SecondaryName()
  {
    return ResourceStrings.yfi(990597423);
  }
}

partial class ElementMethodDispatcher : MethodMapperBase
{
  static ElementMethodDispatcher()
  {
    RgpType = typeof(ElementNode2);
  }

  /// <summary>
  /// Registers thirteen callable names and one read-only attribute. Several of these names share
  /// one behaviour in InvokeMember, and seven of them do nothing.
  /// </summary>
  public override void aajj()
  {
    elrr(ResourceStrings.yfi(990252640));
    elrr(ResourceStrings.yfi(990252630));
    elrr(ResourceStrings.yfi(990252609));
    elrr(ResourceStrings.yfi(990437285));
    elrr(ResourceStrings.yfi(990429809));
    elrr(ResourceStrings.yfi(990252723));
    elrr(ResourceStrings.yfi(990252717));
    elrr(ResourceStrings.yfi(990252701));
    elrr(ResourceStrings.yfi(990252684));
    elrr(ResourceStrings.yfi(990252787));
    elrr(ResourceStrings.yfi(990429507));
    elrr(ResourceStrings.yfi(990437358));
    elrr(ResourceStrings.yfi(990437339));
    elrs(ResourceStrings.yfi(990106695), AttributeFlags.ReadOnly);
  }

  [System.Runtime.CompilerServices.SpecialName] public override Type TargetType()
  {
    return RgpType;
  }

  /// <summary>
  /// Names are grouped in pairs that run the same operation. The two argument-taking operations
  /// first check eknf; when it is false they return cqmo() without unwrapping or casting the
  /// argument, so a bad argument goes unnoticed in that state.
  /// </summary>
  protected override AttributeNode InvokeMember(string a, AttributeNode b, AttributeNode[] c)
  {
    ElementNode2 d = (ElementNode2) b.aalw();
    if (a == ResourceStrings.yfi(990252640) || a == ResourceStrings.yfi(990429809))
    {
      if (!d.eknf())
      {
        return cqmo();
      }
      // The first argument is cast to fhi; another type throws InvalidCastException once eknf is
      // true.
      return cqmv(d.eknk((fhi) c[0].ajoz()));
    }
    if (a == ResourceStrings.yfi(990252630) || a == ResourceStrings.yfi(990252717))
    {
      return cqmv(d.ekmz());
    }
    if (a == ResourceStrings.yfi(990252609) || a == ResourceStrings.yfi(990252701))
    {
      if (!d.eknf())
      {
        return cqmo();
      }
      return cqmv(d.eknl((fhi) c[0].ajoz()));
    }
    // These seven names are accepted and return cqmo() without touching the element or arguments,
    // so script calls to them succeed silently.
    if (a == ResourceStrings.yfi(990252723)
      || a == ResourceStrings.yfi(990437285)
      || a == ResourceStrings.yfi(990252684)
      || a == ResourceStrings.yfi(990252787)
      || a == ResourceStrings.yfi(990429507)
      || a == ResourceStrings.yfi(990437358)
      || a == ResourceStrings.yfi(990437339))
    {
      return cqmo();
    }
    if (a == ResourceStrings.yfi(990252778))
    {
      // Reports the same eknf state that guards the argument-taking calls, converted with cqmw.
      return cqmw(d.eknf());
    }
    throw new LookupException(ResourceStrings.yfi(990261487));
  }
}

partial class WindowTypeBinder : ElementDescriptorBase
{
  static WindowTypeBinder()
  {
    RwType = typeof(rw);
  }

  [System.Runtime.CompilerServices.SpecialName] protected override Type BaseType()
  {
    return ElementSupport.dlbi;
  }

  /// <summary>
  /// The first attribute is specific to this binder; the other two are shared with
  /// CollectionTypeBinder and FormatBinder.
  /// </summary>
  public override void aajj()
  {
    elrs(ResourceStrings.yfi(990109036), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName] public override Type TargetType()
  {
    return RwType;
  }
}

partial class FormatBinder : ElementDescriptorBase
{
  static FormatBinder()
  {
    QqvType = typeof(qqv);
  }

  [System.Runtime.CompilerServices.SpecialName] protected override Type BaseType()
  {
    return ElementSupport.dlbi;
  }

  /// <summary>
  /// Thirteen read-write attributes are declared, and the last three but one are shared with the
  /// other descriptor binders.
  /// </summary>
  public override void aajj()
  {
    elrs(ResourceStrings.yfi(990105922), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990106106), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990106068), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990506988), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990106060), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990105657), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990431720), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990105647), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990415409), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990105630), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
    elrs(ResourceStrings.yfi(990642525), AttributeFlags.ReadWrite);
  }

  [System.Runtime.CompilerServices.SpecialName] public override Type TargetType()
  {
    return QqvType;
  }
}

class ByteBufferWriter : BitPackingWriter
{
  /// <summary>
  /// Writes the shared buffer from GetBuffer to the output stream through ahhm with count a. a is
  /// passed unchanged, so it must not exceed the buffer length.
  /// </summary>
  protected override void WriteHeader(int a)
  {
    cxj d = GetOutputStream();
    byte[] g = GetBuffer();
    int h = a;
    d.ahhm(g, h);
  }

  /// <summary>
  /// Nothing is appended after the buffered data.
  /// </summary>
  protected override void WriteTrailer()
  {
  }
}

class PaletteTableBuilder : PaletteBase
{
  /// <summary>
  /// Builds one row per possible byte value, so a packed byte can index d directly. Each row is
  /// sized bzka*bzkc, and the loop fills three bytes for each of the bzkc palette indices packed in
  /// that byte.
  /// </summary>
  protected override byte[][] BuildColorTables(int[] a)
  {
    byte[][] d = new byte[256][];
    int e;
    int f = bzka * bzkc;
    for (int b = 0; b < 256; b++)
    {
      d[b] = new byte[f];
      int c = 0;
      for (e = 0; e < bzkc; e++)
      {
        // Subtraction binds tighter than the shift, so the shift count is 8-(e+1)*ewbg and the
        // field is masked with bzkd, which takes the most significant field first. Example with
        // ewbg=2, bzkd=3, b=0x9C (10 01 11 00): e=0 shifts 6 and gives 2, e=1 gives 1, e=2 gives
        // 3, e=3 gives 0.
        int g = b >> 8 - (e + 1) * ewbg & bzkd;
        // The field value indexes a directly, so a needs at least bzkd+1 entries. Each entry's
        // bits 16-23, 8-15 and 0-7 are written in that order.
        int l = a[g];
        byte h = (byte) (l >> 16 & 255);
        byte i = (byte) (l >> 8 & 255);
        byte j = (byte) (l & 255);
        d[b][c++] = h;
        d[b][c++] = i;
        d[b][c++] = j;
      }
    }
    return d;
  }
}
