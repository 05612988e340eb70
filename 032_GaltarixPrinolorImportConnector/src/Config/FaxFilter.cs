/*
 * Holds a per-user fax filter with a list of extensions, laid out for XML serialization.
 * ExtensionList wraps an ExtensionCollection, which is an ArrayList of strings. The serializer
 * reads and writes the public __ExtensionCollection field as repeated "Extension" elements. Code
 * goes through the ExtensionCollection property instead, which creates the collection on first
 * use, and every other ExtensionList member delegates to it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class FaxFilter
  {
    private string user;
    public string User
    {
      get
      {
        return user;
      }

      set
      {
        user = value;
      }
    }
    public ExtensionList Extensionlist = new ExtensionList();

  }

  [System.Serializable()]
  [System.Xml.Serialization.XmlRootAttribute("ExtensionList", IsNullable = false)]
  public class ExtensionList
  {
    [XmlElement(Type = typeof(string), ElementName = "Extension", IsNullable = false, DataType = "string")]
    public ExtensionCollection __ExtensionCollection;

    /// <summary>
    /// DispId -4 is the standard COM enumerator id, so COM clients can iterate the list through
    /// this method.
    /// </summary>
    [DispId(-4)]
    public System.Collections.IEnumerator GetEnumerator()
    {
      return ExtensionCollection.GetEnumerator();
    }

    public string Add(string obj)
    {
      return ExtensionCollection.Add(obj);
    }

    [XmlIgnore]

    public string this[int index]
    {
      get { return ExtensionCollection[index]; }
    }

    [XmlIgnore]

    public int Count
    {
      get { return ExtensionCollection.Count; }
    }

    public void Clear()
    {
      ExtensionCollection.Clear();
    }

    /// <summary>
    /// Looks up the item by index and then removes it by value. If the same extension appears
    /// earlier in the list, that earlier copy is the one removed. An index out of range throws from
    /// the ArrayList indexer.
    /// </summary>
    public string Remove(int index)
    {
      var item = ExtensionCollection[index];
      ExtensionCollection.Remove(item);
      return item;
    }

    public void Remove(object obj)
    {
      ExtensionCollection.Remove(obj);
    }

    [XmlIgnore]

    public ExtensionCollection ExtensionCollection
    {
      get
      {
        // Creating the collection on demand means callers never get null, even when the field was
        // never assigned.
        if (this.__ExtensionCollection == null)
        {
          __ExtensionCollection = new ExtensionCollection();
        }
        return this.__ExtensionCollection;
      }
      set
      {
        this.__ExtensionCollection = value;
      }
    }

  }

  [System.Serializable()]
  [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]

  public class ExtensionCollection : System.Collections.ArrayList
  {
   
    /// <summary>
    /// Returns the added string rather than ArrayList's index, and ExtensionList.Add passes that
    /// string back to its caller.
    /// </summary>
    public string Add(string obj)
    {
      base.Add(obj);
      return obj;
    }

    public void Insert(int index, string obj)
    {
      base.Insert(index, obj);
    }

    public void Remove(string obj)
    {
      base.Remove(obj);
    }

    public string this[int index]
    {
      // A non-string added through the base ArrayList members would throw InvalidCastException
      // when read here.
      get { return (string)base[index]; }
      set { base[index] = value; }
    }

  }

}
