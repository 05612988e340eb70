using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	/// <summary>
	/// Summary description for Serializer.
	/// </summary>
	public class Serializer
	{
		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="stream">The stream to open.</param>
		/// <param name="type">The data type.</param>
		/// <param name="type">The data nameSpace.</param>
		/// <returns>
		///	serialized object
		/// </returns>
		//********************************************************************		
		public object Deserialize(string xmlData, Type type, string nameSpace)
		{
			// nameSpace becomes the default namespace expected on the root element.
			XmlSerializer serializer = new XmlSerializer(type, nameSpace);
			MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData));
			XmlTextReader reader = new XmlTextReader(new StreamReader(memStream));
			// With no resolver, external DTDs and entities are not fetched while reading.
			reader.XmlResolver = null;
			object instance = serializer.Deserialize(reader);
			memStream.Close();
			return instance;
		}
		//********************************************************************

		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="stream">The stream to open.</param>
		/// <param name="type">The data type.</param>
		/// <returns>
		///	serialized object
		/// </returns>
		//********************************************************************		
		public object Deserialize(string xmlData, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData));
			XmlTextReader reader = new XmlTextReader(new StreamReader(memStream));
			reader.XmlResolver = null;
			object instance = serializer.Deserialize(reader);
			memStream.Close();
			return instance;
		}
		//********************************************************************

		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="stream">The stream to open.</param>
		/// <param name="type">The data type.</param>
		/// <param name="type">The extraDaTypes.</param>
		/// <returns>
		///	serialized object
		/// </returns>
		//********************************************************************		
		public object Deserialize(string xmlData, Type type, Type[] extraType)
		{
			// The framework caches generated code only for the (Type) and (Type, string)
			// constructors. Other XmlSerializer constructors build a new assembly on each call,
			// hence the table below.
			XmlSerializer serializer = null;
			
			if (extraType != null)
			{
				// The key is the full type name followed by the full names of the extra types.
				// For example, type Ns.Config with extras Ns.A and Ns.B gives "Ns.ConfigNs.ANs.B", so the
				// order of extraType changes the key.
				string key = type != null ? type.FullName : string.Empty;
				foreach (Type t in extraType)
				{
					key += t.FullName;
				}
				serializer = serializersTable[key] as XmlSerializer;
				if (serializer == null)
				{
					serializer = new XmlSerializer(type, extraType);
					serializersTable[key] = serializer;
				}
			}
			else
			{
				// Without extra types the framework-cached constructor is used, so no table entry
				// is needed.
				serializer = new XmlSerializer(type);
			}
			
			MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData));
			XmlTextReader reader = new XmlTextReader(new StreamReader(memStream));
			reader.XmlResolver = null;
			object instance = serializer.Deserialize(reader);
			memStream.Close();
			return instance;
		}
		//********************************************************************

		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="stream">The stream to open.</param>
		/// <param name="instance">The instance to serialize.</param>
		/// <param name="type">The data type.</param>
		/// <returns>
		///	serialized object
		/// </returns>
		//********************************************************************		
		public void Serialize(Stream stream, object instance, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			// Disposing the XmlTextWriter also closes the caller's stream, so the stream cannot be
			// used after this returns.
			using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
			{
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 2;
				serializer.Serialize(writer, instance);
				writer.Flush();
				writer.Close();
			}
		}
		//********************************************************************
		
		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="instance">The instance to serialize.</param>
		/// <param name="type">The data type.</param>
		/// <param name="type">The extraDaTypes.</param>
		/// <returns>
		///	serialized string
		/// </returns>
		//********************************************************************		
		public string Serialize(object instance, Type type, Type[] extraType)
		{
			// Shares the serializer table and key scheme with Deserialize, so entries made by
			// either are reused by both.
			XmlSerializer serializer = null;
			
			if (extraType != null)
			{
				string key = type != null ? type.FullName : string.Empty;
				foreach (Type t in extraType)
				{
					key += t.FullName;
				}
				serializer = serializersTable[key] as XmlSerializer;
				if (serializer == null)
				{
					serializer = new XmlSerializer(type, extraType);
					serializersTable[key] = serializer;
				}
			}
			else
			{
				serializer = new XmlSerializer(type);
			}
			
			MemoryStream memStream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(memStream, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 2;
			// Passing the schema's own Namespaces keeps its prefixes instead of serializer-chosen
			// ones.
			if (type == typeof(XmlSchema))
			{
				XmlSchema schema = (XmlSchema) instance;
				serializer.Serialize(writer, instance, schema.Namespaces);
			}
			else 
				serializer.Serialize(writer, instance);
			// Rewind, because writing left the position at the end. StreamReader detects and skips
			// the UTF-8 byte order mark that the writer emitted.
			memStream.Position = 0;
			StreamReader sr = new StreamReader(memStream);
			string returnValue = sr.ReadToEnd();
			// The writer is closed only after reading, because closing it also closes memStream.
			writer.Close();	
			sr.Close();
			memStream.Close();
			return returnValue;
		}
		//********************************************************************
		
		//********************************************************************
		/// <summary>
		/// serialize the data structure
		/// </summary>
		/// <param name="instance">The instance to serialize.</param>
		/// <param name="type">The data type.</param>
		/// <returns>
		///	serialized string
		/// </returns>
		//********************************************************************		
		public string Serialize(object instance, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			MemoryStream memStream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(memStream, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 2;
			if (type == typeof(XmlSchema))
			{
				XmlSchema schema = (XmlSchema) instance;
				serializer.Serialize(writer, instance, schema.Namespaces);
			}
			else 
				serializer.Serialize(writer, instance);
			memStream.Position = 0;
			StreamReader sr = new StreamReader(memStream);
			string returnValue = sr.ReadToEnd();
			writer.Close();	
			sr.Close();
			memStream.Close();
			return returnValue;
		}
		//********************************************************************


		//********************************************************************
		/// <summary>
		/// hash table for xsiSerializer and type to reduce resource consumption.
		/// </summary>
		//********************************************************************	
		private static Hashtable serializersTable = new Hashtable();
        //********************************************************************
    }
}
