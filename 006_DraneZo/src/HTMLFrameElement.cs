/*
 * Script-visible frame element whose properties each map to one attribute through a
 * Config2.CatalogKeys key on the base DomElement. String properties read through GetAttribute with
 * string.Empty as the default and write through SetAttribute. NoResize is the only boolean
 * property.
 */
using System.Runtime.InteropServices;

/// <summary>
/// ComVisible(true) exposes the type to COM; this attribute is what the InteropServices import is
/// for.
/// </summary>
[ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("HTMLFrameElement")]
[ScopeAttribute(ElementKind.Html)]
internal sealed class HTMLFrameElement : DomElement
{
  [TagAttribute("frameBorder")]
  public string FrameBorder
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey044, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey044, value);
    }
  }

  [TagAttribute("longDesc")]
  public string LongDesc
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey045, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey045, value);
    }
  }

  [TagAttribute("marginHeight")]
  public string MarginHeight
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey046, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey046, value);
    }
  }

  [TagAttribute("marginWidth")]
  public string MarginWidth
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey047, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey047, value);
    }
  }

  [TagAttribute("name")]
  public string Name
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKeyName, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKeyName, value);
    }
  }

  [TagAttribute("noResize")]
  public bool NoResize
  {
    get
    {
      // Reports true whenever the attribute node exists, whatever its value; the setter passes the
      // bool to Accessors.ApplyAttribute instead of writing a string.
      return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey048);
    }
    set
    {
      Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey048, value);
    }
  }

  [TagAttribute("scrolling")]
  public string Scrolling
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey049, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey049, value);
    }
  }

  [TagAttribute("src")]
  public string Src
  {
    get
    {
      return GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty);
    }
    set
    {
      SetAttribute(Config2.CatalogKeys.CatalogKey050, value);
    }
  }
}
