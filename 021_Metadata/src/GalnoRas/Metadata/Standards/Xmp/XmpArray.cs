/*
 * Represents an XMP array of items of a given ordering kind and renders it as markup. The typed
 * From overloads wrap the elements of plain arrays through per-type ItemFactory delegates; each
 * delegate is built on first use from ArrayCaches.Instance.CreateItem and kept in a static field
 * for later calls. CreateArray applies the factory to each element. GetXmpRepresentation writes an
 * opening tag ending in the array type name, one entry per item, and a matching closing tag.
 */
namespace GalnoRas.Metadata.Standards.Xmp;

using System;
using System.Text;

public partial class XmpArray : XmpValueBase
{
  private XmpArrayType arrayType;

  public XmpArray(XmpArrayType arrayType, XmpValueBase[] items)
    : base(items)
  {
    this.ArrayType = arrayType;
  }

  public XmpArray(XmpArrayType arrayType, XmpComplexType[] items)
    : base(items)
  {
    this.ArrayType = arrayType;
  }

  public XmpArrayType ArrayType
  {
    get
    {
      return this.arrayType;
    }
    private set
    {
      this.arrayType = value;
    }
  }
  
                      /// <summary>
                      /// Returns the runtime type shared by every item, or null if the array is
                      /// null or empty, holds any null item, or mixes types. For example, two items
                      /// of the same class give that class, but a null in the second slot gives
                      /// null.
                      /// </summary>
                      internal Type GetItemType()
                      {
                          IXmpType[] va = (IXmpType[])base.RawValue;
                          if (va == null || va.Length == 0 || va[0] == null)
                          {
                              return null;
                          }
                          Type tt = va[0].GetType();
                          for (int i = 1; i < va.Length; i++)
                          {
                              if (va[i] == null || va[i].GetType() != tt)
                              {
                                  return null;
                              }
                          }
                          return tt;
                      }

  /// <summary>
  /// The T[] is assigned to XmpComplexType[] by array covariance, so items are passed on as they
  /// are, without any factory.
  /// </summary>
  public static XmpArray From<T>(T[] array, XmpArrayType type) where T : XmpComplexType
  {
    XmpComplexType[] items = array;
    return new XmpArray(type, items);
  }

  public static XmpArray From(string[] array, XmpArrayType type)
  {
    // The delegate is created lazily, and the static field lets later calls skip rebuilding it.
    ItemFactory<string> factory = ArrayCaches.StringFactory;
    if (factory == null)
    {
      factory = new ItemFactory<string>(ArrayCaches.Instance.CreateItem);
      ArrayCaches.StringFactory = factory;
    }

    return CreateArray<string>(array, type, factory);
  }

  public static XmpArray From(int[] array, XmpArrayType type)
  {
    ItemFactory<int> factory = ArrayCaches.IntFactory;
    if (factory == null)
    {
      factory = new ItemFactory<int>(ArrayCaches.Instance.CreateItem);
      ArrayCaches.IntFactory = factory;
    }

    return CreateArray<int>(array, type, factory);
  }

  public static XmpArray From(DateTime[] array, XmpArrayType type)
  {
    ItemFactory<DateTime> factory = ArrayCaches.DateTimeFactory;
    if (factory == null)
    {
      factory = new ItemFactory<DateTime>(ArrayCaches.Instance.CreateItem);
      ArrayCaches.DateTimeFactory = factory;
    }

    return CreateArray<DateTime>(array, type, factory);
  }

  public static XmpArray From(double[] array, XmpArrayType type)
  {
    ItemFactory<double> factory = ArrayCaches.DoubleFactory;
    if (factory == null)
    {
      factory = new ItemFactory<double>(ArrayCaches.Instance.CreateItem);
      ArrayCaches.DoubleFactory = factory;
    }

    return CreateArray<double>(array, type, factory);
  }

  /// <summary>
  /// A null RawValue yields just the opening and closing tags with nothing between them.
  /// </summary>
  public override string GetXmpRepresentation()
  {
    string arrayTypeName = SecurityArrayTypes.GetArrayTypeName(this.ArrayType);
    StringBuilder stringBuilder = new StringBuilder(StringTable.GetTagName(-510149397));
    
    stringBuilder.Append(arrayTypeName);
    stringBuilder.Append('>');
    IXmpType[] items = (IXmpType[])base.RawValue;
    if (items != null)
      for (int index = 0; index < items.Length; ++index)
      {
        IXmpType xmpType = items[index];
        if (xmpType == null)
        {
          // A null item still gets an entry, with no content, and the closing format after the
          // if/else is appended for it as well.
          stringBuilder.AppendFormat(StringTable.GetTagName(-510149389), StringTable.GetTagName(-510146748));
        }
        else
        {
          // The item's opening tag is left unclosed here so that complex items can have extra
          // attributes added before the '>' that follows.
          stringBuilder.AppendFormat(StringTable.GetTagName(-510149377), StringTable.GetTagName(-510146748));
          if (xmpType is XmpComplexType)
            stringBuilder.AppendFormat(StringTable.GetTagName(-510149436), StringTable.GetTagName(-510147888), StringTable.GetTagName(-510147932));
          stringBuilder.Append('>');
          stringBuilder.Append(xmpType.GetXmpRepresentation());
        }
        stringBuilder.AppendFormat(StringTable.GetTagName(-510149413), StringTable.GetTagName(-510146748));
      }
    stringBuilder.Append(StringTable.GetTagName(-510149466));
    stringBuilder.Append(arrayTypeName);
    stringBuilder.Append('>');
    return stringBuilder.ToString();
  }

  internal static XmpArray FromLongs(long[] array, XmpArrayType type)
  {
    ItemFactory<long> factory = ArrayCaches.LongFactory;
    if (factory == null)
    {
      factory = new ItemFactory<long>(ArrayCaches.Instance.CreateItem);
      ArrayCaches.LongFactory = factory;
    }

    return CreateArray<long>(array, type, factory);
  }

  /// <summary>
  /// Returns null as soon as any item isn't a T, including a null item, because the is check fails
  /// for null.
  /// </summary>
  private T[] ConvertItems<T>(object[] items)
  {
    T[] objArray = new T[items.Length];
    for (int index = 0; index < items.Length; ++index)
    {
      object obj = items[index];
      if (!(obj is T))
        return null;
      objArray[index] = (T)obj;
    }
    return objArray;
  }

  /// <summary>
  /// A null input array produces an XmpArray whose items are null. Otherwise element i is converted
  /// by the factory into slot i, keeping the order.
  /// </summary>
  private static XmpArray CreateArray<T>(T[] array, XmpArrayType type, ItemFactory<T> factory)
  {
    XmpValueBase[] items = null;
    if (array != null)
    {
      items = new XmpValueBase[array.Length];
      for (int index = 0; index < array.Length; ++index)
        items[index] = factory(array[index]);
    }
    return new XmpArray(type, items);
  }
  
                      [Serializable]
                      private sealed partial class ArrayCaches
                      {
                          public static readonly ArrayCaches Instance = new ArrayCaches();

                          public static ItemFactory<string> StringFactory;
                          public static ItemFactory<int> IntFactory;
                          public static ItemFactory<DateTime> DateTimeFactory;
                          public static ItemFactory<double> DoubleFactory;
                          public static ItemFactory<long> LongFactory;
                      }
                      
                      /// <summary>
                      /// Contravariant in T, so one delegate shape covers every element type that
                      /// the From overloads convert.
                      /// </summary>
                      private delegate XmpValueBase ItemFactory<in T>(T item);
    }
