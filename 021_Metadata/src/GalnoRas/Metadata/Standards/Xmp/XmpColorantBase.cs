/*
 * Models an XMP colorant on top of XmpComplexType's named text properties. Mode is derived by
 * matching one stored text against three mode names, and CreateEmptyCopy uses Mode to choose which
 * subclass to instantiate. ColorType maps two stored strings to an enum and back. The SetText
 * override sends five names to real-number storage and five to integer storage, and every other
 * name is stored as plain text.
 */
namespace GalnoRas.Metadata.Standards.Xmp;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;

public partial class XmpColorantBase : XmpComplexType
{
  public XmpColorantColorMode Mode
  {
    get
    {
      // Any text other than the three known names, including a missing value, yields Undefined.
      string mode = this.GetValue2(StringTable.GetTagName(-510149459));
      if (!(mode == StringTable.GetTagName(-510363878)))
      {
        if (!(mode == StringTable.GetTagName(-510359619)))
        {
          if (!(mode == StringTable.GetTagName(-510149545)))
            return XmpColorantColorMode.Undefined;
          return XmpColorantColorMode.Lab;
        }
        return XmpColorantColorMode.Rgb;
      }
      return XmpColorantColorMode.Cmyk;
    }
  }

  public string SwatchName
  {
    get
    {
      return this.GetValue2(StringTable.GetTagName(-510149491));
    }
    set
    {
      base.SetText(StringTable.GetTagName(-510149491), value);
    }
  }

  public XmpColorType? ColorType
  {
    get
    {
      string colorType = this.GetValue2(StringTable.GetTagName(-510149443));
      // The getter and setter use the same two strings, so setting Process or Spot reads back as
      // the same member. Any other stored text gives null.
      if (!(colorType == StringTable.GetTagName(-510149539)))
      {
        if (!(colorType == StringTable.GetTagName(-510149585)))
          return new XmpColorType?();

        return XmpColorType.Spot;
      }
      return XmpColorType.Process;
    }
    set
    {
      // Null, or an enum value outside the two handled cases, is stored as string.Empty.
      if (value.HasValue)
      {
        switch (value.GetValueOrDefault())
        {
          case XmpColorType.Process:
            base.SetText(StringTable.GetTagName(-510149443), StringTable.GetTagName(-510149539));
            break;
          case XmpColorType.Spot:
            base.SetText(StringTable.GetTagName(-510149443), StringTable.GetTagName(-510149585));
            break;
          default:
            base.SetText(StringTable.GetTagName(-510149443), string.Empty);
            break;
        }
      }
      else
        base.SetText(StringTable.GetTagName(-510149443), string.Empty);
    }
  }

  /// <summary>
  /// The copy's class follows Mode. For example, Mode Rgb yields a new XmpColorantRgb, and
  /// Undefined falls back to a plain XmpColorantBase.
  /// </summary>
  internal override XmpComplexType CreateEmptyCopy()
  {
    switch (this.Mode)
    {
      case XmpColorantColorMode.Cmyk:
        return new XmpColorantCmyk();
      case XmpColorantColorMode.Rgb:
        return new XmpColorantRgb();
      case XmpColorantColorMode.Lab:
        return new XmpColorantLab();
      default:
        return new XmpColorantBase();
    }
  }
  
                      internal override void SetText(string name, string value)
                      {
                          // Text for these names is stored as real numbers, and text for the next
                          // group as integers. The SwatchName and ColorType setters call
                          // base.SetText, so they skip this routing.
                          if (name == StringTable.GetTagName(-510149580)
                              || name == StringTable.GetTagName(-510149621)
                              || name == StringTable.GetTagName(-510149605)
                              || name == StringTable.GetTagName(-510155800)
                              || name == StringTable.GetTagName(-510155778))
                          {
                              this.SetRealOrText(name, value);
                              return;
                          }
                          if (name == StringTable.GetTagName(-510155831)
                              || name == StringTable.GetTagName(-510155820)
                              || name == StringTable.GetTagName(-510155865)
                              || name == StringTable.GetTagName(-510155856)
                              || name == StringTable.GetTagName(-510155897))
                          {
                              this.SetIntegerOrText(name, value);
                              return;
                          }
                          base.SetText(name, value);
                      }
  
                      internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
                      {
                          return new ColorantBaseEnumerator(-2);
                      }
}
