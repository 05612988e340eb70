/*
 * Reads and writes one foreign-data XML element. The element's attributes describe the embedded
 * object (type, size, mapping, extents and compression), and its content is a byte array. Load
 * reads the attributes before the element body and logs any failure instead of throwing. Save
 * writes the start tag, the attributes, the bytes and the end tag in that order, unless the helper
 * says to skip the tag.
 */
using System;

namespace Aspose.Diagram
{
	internal class ForeignDataMapperXML : ElementMapperXML
	{
		/// <summary>
		/// Model object that Load fills and Save reads; its ForeignDatas value is handed to the
		/// base class at construction.
		/// </summary>
		private ForeignData m_ForeignData;

		public ForeignDataMapperXML( ForeignData foreignData, XmlHelper xmlHelper )
			: base( foreignData.ForeignDatas, xmlHelper )
		{
			m_ForeignData = foreignData;
		}

		public override void Load()
		{
			try
			{
				ReadAttributes();

				// After a successful read, Value and ForeignDatas hold the same array.
				m_ForeignData.Value = Reader.GetByteArrayElement();
				m_ForeignData.ForeignDatas = m_ForeignData.Value;
			}
			catch( Exception e )
			{
				// A failure partway through leaves the fields set so far in place: if the byte
				// element throws, the attributes are already read and Value keeps its old array,
				// and one message naming the tag and its parent is logged.
				string[] names = new string[] { XmlHelper.TagName, XmlHelper.ParentTagName };
				Logger.AddMessage( string.Format( "Can't read method '{0}' in '{1}':", names ) + e.Message );
			}
		}

		protected override void ReadAttributes()
		{
			// Each read passes the property's current value as the fallback, so an attribute
			// missing from the XML keeps whatever the object already held.
			m_ForeignData.ForeignType = EnumConverter.ParseForeignType( Reader.GetAttribute( "ForeignType", EnumConverter.ToXmlString( m_ForeignData.ForeignType ) ) );
			m_ForeignData.ObjectType = (ObjectType)Reader.GetAttribute( "ObjectType", (int)m_ForeignData.ObjectType );
			m_ForeignData.ShowAsIcon = Reader.GetAttribute( "ShowAsIcon", m_ForeignData.ShowAsIcon );

			m_ForeignData.ObjectWidth = Reader.GetAttribute( "ObjectWidth", m_ForeignData.ObjectWidth );
			m_ForeignData.ObjectHeight = Reader.GetAttribute( "ObjectHeight", m_ForeignData.ObjectHeight );
			m_ForeignData.MappingMode = Reader.GetAttribute( "MappingMode", m_ForeignData.MappingMode );
			m_ForeignData.ExtentX = Reader.GetAttribute( "ExtentX", m_ForeignData.ExtentX );
			m_ForeignData.ExtentY = Reader.GetAttribute( "ExtentY", m_ForeignData.ExtentY );

			m_ForeignData.CompressionType = EnumConverter.ParseCompressionType( Reader.GetAttribute( "CompressionType", EnumConverter.ToXmlString( m_ForeignData.CompressionType ) ) );
			m_ForeignData.CompressionLevel = Reader.GetAttribute( "CompressionLevel", m_ForeignData.CompressionLevel );
		}

		protected override void SaveAttributes()
		{
			Writer.Attribute( "ForeignType", EnumConverter.ToXmlString( m_ForeignData.ForeignType ) );
			Writer.Attribute( "ObjectType", (int)m_ForeignData.ObjectType );
			Writer.Attribute( "ShowAsIcon", m_ForeignData.ShowAsIcon );

			Writer.Attribute( "ObjectWidth", m_ForeignData.ObjectWidth );
			Writer.Attribute( "ObjectHeight", m_ForeignData.ObjectHeight );
			Writer.Attribute( "MappingMode", m_ForeignData.MappingMode );
			Writer.Attribute( "ExtentX", m_ForeignData.ExtentX );
			Writer.Attribute( "ExtentY", m_ForeignData.ExtentY );

			// Only the two compression attributes pass a third argument, CompressionType.No and 0.
			Writer.Attribute( "CompressionType", EnumConverter.ToXmlString( m_ForeignData.CompressionType ), EnumConverter.ToXmlString( CompressionType.No ) );
			Writer.Attribute( "CompressionLevel", m_ForeignData.CompressionLevel, 0d );
		}

		public override void Save()
		{
			if( XmlHelper.SkipTag() )
			{
				return;
			}
			Writer.Start( XmlHelper.TagName );
			SaveAttributes();

			byte[] bitmap = m_ForeignData.Value;
			Writer.Value( bitmap );

			Writer.End();
		}
	}
}
