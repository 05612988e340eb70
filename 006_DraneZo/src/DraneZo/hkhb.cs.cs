/*
 * Holds options for saving as XML: a SaveOptions subclass whose constructor sets the inherited
 * format to SaveFormat.Xml.
 */
using System.Data.Common;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DraneZo
{
	public class XmlSaveOptions : SaveOptions
	{
		public XmlSaveOptions()
		{
			base.hkqr = SaveFormat.Xml;
		}
	}
}
