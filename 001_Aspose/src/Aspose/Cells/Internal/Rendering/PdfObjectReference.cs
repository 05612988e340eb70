/*
 * Writes an object-reference dictionary of type /OBJR. Its /Obj and /Pg values are the two string
 * properties copied out verbatim, so they must already hold PDF reference text.
 */
using System;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfObjectReference:PdfIndirectObject
	{
		public PdfObjectReference(PdfContext context):base(context)
		{
		}
		public String ReferencedObj
		{
			get
			{
				return _referencedObj;
			}
			set
			{
				_referencedObj = value;
			}
		}

		public String ReferencedObjPage
		{
			get
			{
				return _referencedObjPage;
			}
			set
			{
				_referencedObjPage = value;
			}
		}

		/// <summary>
		/// Neither string has a default, so set both before calling WriteToPdf.
		/// </summary>
		public override void WriteToPdf(PdfIndirectObjectWriter writer)
		{
			writer.WriteStartIndirect(this);
			writer.WriteDictionaryStart();
			writer.WriteDictionaryEntry("/Obj",_referencedObj);
			writer.WriteDictionaryEntry("/Pg",_referencedObjPage);
			writer.WriteDictionaryEntry("/Type","/OBJR");
			writer.WriteDictionaryEnd();
			writer.WriteEndIndirect();
		}
		#region fields
		private string _referencedObj;
		private string _referencedObjPage;
		#endregion
	}
}
