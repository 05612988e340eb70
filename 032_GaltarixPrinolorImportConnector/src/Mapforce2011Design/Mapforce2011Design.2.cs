/*
 * XML-serializable classes for data, component and children elements. Each child element or
 * attribute is stored in a public double-underscore field that XmlSerializer reads and writes. An
 * [XmlIgnore] property sits in front of each field. Element properties create an empty object on
 * first read, so callers never see null. The sbyte attribute setters also raise a matching
 * Specified flag. children wraps componentCollection with list-style members.
 */
namespace Mapforce2011Design {
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("data", IsNullable = false)]
public class data
{
	/// <summary>
	/// XmlSerializer binds to this public field; the root property below is ignored by
	/// serialization.
	/// </summary>
	[XmlElementAttribute(ElementName = "root", Type = typeof(root), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public root __root;
	[XmlIgnore]
	public root root
	{
		get
		{
			// Reading the property creates an empty root, so a data object whose root was only
			// read still serializes with a root element.
			if (__root == null)
			{
				 __root = new root();
			}
			return __root;
		}
		set
		{
			__root = value;
		}
	}

	[XmlElementAttribute(ElementName = "document", Type = typeof(document), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public document __document;
	[XmlIgnore]
	public document document
	{
		get
		{
			if (__document == null)
			{
				 __document = new document();
			}
			return __document;
		}
		set
		{
			__document = value;
		}
	}

	[XmlElementAttribute(ElementName = "wsdl", Type = typeof(wsdl), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public wsdl __wsdl;
	[XmlIgnore]
	public wsdl wsdl
	{
		get
		{
			if (__wsdl == null)
			{
				 __wsdl = new wsdl();
			}
			return __wsdl;
		}
		set
		{
			__wsdl = value;
		}
	}
}

[System.Serializable]
[XmlRootAttribute("component", IsNullable = false)]
public class component
{
	/// <summary>
	/// Marking uid as specified here means the uid attribute is written even when it was never set,
	/// with the default value 0.
	/// </summary>
	public component()
	{
		__uidSpecified = true;
		this.name = "document";
	}

	/// <summary>
	/// Declared with XSD type byte, which is signed, so uid ranges from -128 to 127.
	/// </summary>
	[XmlAttributeAttribute("uid", typeof(sbyte), AttributeName = "uid", DataType = "byte")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public sbyte __uid;
	[XmlIgnore]
	public sbyte uid
	{
		get
		{
			return __uid;
		}
		set
		{
			__uid = value;
			// Any assignment, even of 0, makes uid count as specified.
			__uidSpecified = true;
		}
	}

	/// <summary>
	/// XmlSerializer treats a public bool named after a member plus Specified as deciding whether
	/// that member is written.
	/// </summary>
	[XmlIgnore]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public bool __uidSpecified;

	[XmlAttributeAttribute("name", typeof(string), AttributeName = "name", DataType = "string")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public string __name;
	[XmlIgnore]
	public string name
	{
		get
		{
			return __name;
		}
		set
		{
			__name = value;
		}
	}

	[XmlAttributeAttribute("library", typeof(string), AttributeName = "library", DataType = "string")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public string __library;
	[XmlIgnore]
	public string library
	{
		get
		{
			return __library;
		}
		set
		{
			__library = value;
		}
	}

	[XmlAttributeAttribute("kind", typeof(string), AttributeName = "kind", DataType = "string")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public string __kind;
	[XmlIgnore]
	public string kind
	{
		get
		{
			return __kind;
		}
		set
		{
			__kind = value;
		}
	}

	[XmlAttributeAttribute("editable", typeof(sbyte), AttributeName = "editable", DataType = "byte")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public sbyte __editable;
	[XmlIgnore]
	public sbyte editable
	{
		get
		{
			return __editable;
		}
		set
		{
			__editable = value;
			// editable starts unspecified, so it is left out of the XML until this setter runs.
			__editableSpecified = true;
		}
	}

	[XmlIgnore]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public bool __editableSpecified;

	[XmlAttributeAttribute("blackbox", typeof(sbyte), AttributeName = "blackbox", DataType = "byte")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public sbyte __blackbox;
	[XmlIgnore]
	public sbyte blackbox
	{
		get
		{
			return __blackbox;
		}
		set
		{
			__blackbox = value;
			// Same pattern as editable: blackbox is omitted until it is assigned.
			__blackboxSpecified = true;
		}
	}

	[XmlIgnore]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public bool __blackboxSpecified;

	[XmlElementAttribute(ElementName = "properties", Type = typeof(properties), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public properties __properties;
	[XmlIgnore]
	public properties properties
	{
		get
		{
			// As with the other element properties, reading this creates the child, so it will
			// then be written on serialization.
			if (__properties == null)
			{
				 __properties = new properties();
			}
			return __properties;
		}
		set
		{
			__properties = value;
		}
	}

	[XmlElementAttribute(ElementName = "structure", Type = typeof(structure), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public structure __structure;
	[XmlIgnore]
	public structure structure
	{
		get
		{
			if (__structure == null)
			{
				 __structure = new structure();
			}
			return __structure;
		}
		set
		{
			__structure = value;
		}
	}

	[XmlElementAttribute(ElementName = "view", Type = typeof(view), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public view __view;
	[XmlIgnore]
	public view view
	{
		get
		{
			if (__view == null)
			{
				 __view = new view();
			}
			return __view;
		}
		set
		{
			__view = value;
		}
	}

	[XmlElementAttribute(ElementName = "data", Type = typeof(data), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public data __data;
	[XmlIgnore]
	public data data
	{
		get
		{
			if (__data == null)
			{
				 __data = new data();
			}
			return __data;
		}
		set
		{
			__data = value;
		}
	}
}

[System.Serializable]
[XmlRootAttribute("children", IsNullable = false)]
public class children
{
	/// <summary>
	/// Dispatch id -4 marks this as the enumerator for COM clients.
	/// </summary>
	[System.Runtime.InteropServices.DispId(-4)]
	public System.Collections.IEnumerator GetEnumerator()
	{
		// The enumeration goes over componentCollection, which is also the list that XmlSerializer
		// fills from the component elements.
		return this.componentCollection.GetEnumerator();
	}

	public component Add(component obj)
	{
		return (component)this.componentCollection.Add((component)obj);
	}

	[XmlIgnore]
	public component this[int index]
	{
		get
		{ 
			return (component)this.componentCollection[( int)index];
		}
	}

	[XmlElementAttribute(ElementName = "component", Type = typeof(component), IsNullable = false)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public componentCollection __componentCollection;
	[XmlIgnore]
	public componentCollection componentCollection
	{
		get
		{
			if (__componentCollection == null)
			{
				 __componentCollection = new componentCollection();
			}
			return __componentCollection;
		}
		set
		{
			__componentCollection = value;
		}
	}

	[XmlIgnore]
	public int Count
	{
		get
		{
			return this.componentCollection.Count;
		}
	}

	public void Clear()
	{
		this.componentCollection.Clear();
	}

	/// <summary>
	/// Reads the item at index, removes that same item through the collection, and returns it.
	/// </summary>
	public component Remove(int index)
	{
		component deletedItem = (component)this.componentCollection[(int)index];
		this.componentCollection.Remove(deletedItem);
		return deletedItem;
	}

	/// <summary>
	/// The cast sends the call to ArrayList.Remove, which does nothing when obj is not in the list.
	/// </summary>
	public void Remove(object obj)
	{
		((System.Collections.ArrayList)this.componentCollection).Remove((object)obj);
	}
}
}
