/*
 * Maps a fixed set of attribute keys to write methods, and each of those methods passes one
 * property of the wrapped Fill object to the inherited ApplyValue. ApplyNamedAttribute sends a
 * single key through a shared lookup table that is built on first use. AddFillAttributes registers
 * keys with the options registry, tying each one to an invoker on this instance. The two
 * shape-shadow enum writers also set the enum Value from a lookup on GetSource() after applying
 * the cell.
 */
using Aspose.Diagram;
#nullable disable
using System.Collections.Generic;

internal sealed class FillSection : ProcessorBase
{
  /// <summary>
  /// Holds the Fill whose properties every write method hands to ApplyValue. It is set once in the
  /// constructor and is the same object whose Node is passed to the base.
  /// </summary>
  private Fill m_fill;

  public FillSection(Fill xml, DisposableBase bRecorder)
    : base(xml.Node, bRecorder)
  {
    this.m_fill = xml;
  }

  /// <summary>
  /// Runs the write method for one key. A null key, or a key that is not in the table, does
  /// nothing. For example, the key stored with index 3 runs WriteShadowForeground.
  /// </summary>
  public void ApplyNamedAttribute(string k3)
  {
    string str = k3;
    if (str == null)
      return;
    // The table sits in a shared static field and is built on the first call, mapping seventeen
    // keys to the values 0 through 16. Every later call reuses it.
    if (LookupTables.abyy == null)
    {
      LookupTables.abyy = new Dictionary<string, int>(17)
      {
        {
          StringTable.GetString2(-231455626),
          0
        },
        {
          StringTable.GetString2(-231455680),
          1
        },
        {
          StringTable.GetString2(-231455664),
          2
        },
        {
          StringTable.GetString2(-231455710),
          3
        },
        {
          StringTable.GetString2(-231455732),
          4
        },
        {
          StringTable.GetString2(-231455716),
          5
        },
        {
          StringTable.GetString2(-231455506),
          6
        },
        {
          StringTable.GetString2(-231455499),
          7
        },
        {
          StringTable.GetString2(-231455550),
          8
        },
        {
          StringTable.GetString2(-231455575),
          9
        },
        {
          StringTable.GetString2(-231455562),
          10
        },
        {
          StringTable.GetString2(-231445281),
          11
        },
        {
          StringTable.GetString2(-231455614),
          12
        },
        {
          StringTable.GetString2(-231455895),
          13
        },
        {
          StringTable.GetString2(-231455888),
          14
        },
        {
          StringTable.GetString2(-231455916),
          15
        },
        {
          StringTable.GetString2(-231445333),
          16
        }
      };
    }
    int num;
    // Because of the TryGetValue guard, an unknown key leaves the fill unchanged instead of
    // throwing.
    if (!LookupTables.abyy.TryGetValue(str, out num))
      return;
    // Each index matches the value stored with its key above, so a new key needs both a table
    // entry and a case here.
    switch (num)
    {
      case 0:
        this.WriteFillForeground();
        break;
      case 1:
        this.WriteFillBackground();
        break;
      case 2:
        this.WriteFillPattern();
        break;
      case 3:
        this.WriteShadowForeground();
        break;
      case 4:
        this.WriteShadowBackground();
        break;
      case 5:
        this.WriteShadowPattern();
        break;
      case 6:
        this.WriteFillForegroundTransparency();
        break;
      case 7:
        this.WriteFillBackgroundTransparency();
        break;
      case 8:
        this.WriteShadowForegroundTransparency();
        break;
      case 9:
        this.WriteShadowBackgroundTransparency();
        break;
      case 10:
        this.WriteShapeShadowType();
        break;
      case 11:
        this.WriteShapeShadowShow();
        break;
      case 12:
        this.WriteShapeShadowOffsetX();
        break;
      case 13:
        this.WriteShapeShadowOffsetY();
        break;
      case 14:
        this.WriteShapeShadowObliqueAngle();
        break;
      case 15:
        this.WriteShapeShadowScaleFactor();
        break;
      case 16:
        this.WriteShapeShadowBlur();
        break;
    }
  }

  /// <summary>
  /// Registers sixteen keys, the same ones held at indices 0 through 15 of the lookup table. Each
  /// key gets a one-element invoker array bound to this instance, with a method name taken from the
  /// string table.
  /// </summary>
  protected void AddFillAttributes()
  {
    this.GetOptions().Register(StringTable.GetString2(-231455626), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445321))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455680), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445347))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455664), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445655))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455710), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445641))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455732), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445667))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455716), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445719))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455506), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445705))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455499), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445734))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455550), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445533))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455575), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445562))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455562), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445585))
    });
    this.GetOptions().Register(StringTable.GetString2(-231445281), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445577))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455614), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445601))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455895), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445918))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455888), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445947))
    });
    this.GetOptions().Register(StringTable.GetString2(-231455916), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231445979))
    });
  }

  /// <summary>
  /// Like the other single-cell writers below, this passes one Fill property to ApplyValue and does
  /// nothing else.
  /// </summary>
  public void WriteFillForeground() => this.ApplyValue(this.m_fill.FillForegnd);

  public void WriteFillBackground() => this.ApplyValue(this.m_fill.FillBkgnd);

  public void WriteFillPattern() => this.ApplyValue(this.m_fill.FillPattern);

  public void WriteShadowForeground() => this.ApplyValue(this.m_fill.ShdwForegnd);

  public void WriteShadowBackground() => this.ApplyValue(this.m_fill.ShdwBkgnd);

  public void WriteShadowPattern() => this.ApplyValue(this.m_fill.ShdwPattern);

  public void WriteFillForegroundTransparency() => this.ApplyValue(this.m_fill.FillForegndTrans);

  public void WriteFillBackgroundTransparency() => this.ApplyValue(this.m_fill.FillBkgndTrans);

  public void WriteShadowForegroundTransparency() => this.ApplyValue(this.m_fill.ShdwForegndTrans);

  public void WriteShadowBackgroundTransparency() => this.ApplyValue(this.m_fill.ShdwBkgndTrans);

  /// <summary>
  /// Applies the cell's Ufe part first, then overwrites the enum Value with an integer from
  /// GetSource().dsr. The call uses a fixed key string and int.MinValue as its second argument. The
  /// cast does not check that the integer is a defined member of the enum.
  /// </summary>
  public void WriteShapeShadowType()
  {
    this.ApplyValue(this.m_fill.ShapeShdwType.Ufe);
    this.m_fill.ShapeShdwType.Value = (ShapeShdwTypeValue) this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  /// <summary>
  /// Follows the same two steps as WriteShapeShadowType, with the same key string, but for the
  /// shadow-show cell and its enum type.
  /// </summary>
  public void WriteShapeShadowShow()
  {
    this.ApplyValue(this.m_fill.ShapeShdwShow.Ufe);
    this.m_fill.ShapeShdwShow.Value = (ShapeShdwShowValue) this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteShapeShadowOffsetX() => this.ApplyValue(this.m_fill.ShapeShdwOffsetX);

  public void WriteShapeShadowOffsetY() => this.ApplyValue(this.m_fill.ShapeShdwOffsetY);

  public void WriteShapeShadowObliqueAngle() => this.ApplyValue(this.m_fill.ShapeShdwObliqueAngle);

  public void WriteShapeShadowScaleFactor() => this.ApplyValue(this.m_fill.ShapeShdwScaleFactor);

  public void WriteShapeShadowBlur() => this.ApplyValue(this.m_fill.ShapeShdwBlur);
}
