/*
 * A destination referred to by a name rather than by page and position.
 */
using System;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfNamedDestination: PdfDestination
	{
		internal PdfNamedDestination(PdfContext context,string name)
			:base(context)
		{
			_name = name;
		}

		internal String Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Wraps the name as it stands, e.g. Sheet1 gives (Sheet1).
		/// </summary>
		internal override String GetDestString()
		{
			return "("+_name+")";
		}

		#region fields
		private string _name;
		#endregion
	}
}
