using System.Collections;



namespace Aspose.Cells.InkML
{
	/// <summary> 
	/// This class represents a collection of saving the definition elements.
	/// </summary>
	internal class InkDefinitions
	{
		/// <summary>
		/// Each element kind has its own table, so the same key in two kinds does not clash.
		/// Lookups must use the table matching the expected type.
		/// </summary>
		internal Hashtable BrushList = new Hashtable();
		internal Hashtable CanvasList = new Hashtable();
		internal Hashtable CanvasTransformList = new Hashtable();
		internal Hashtable ContextList = new Hashtable();
		internal Hashtable SourceList = new Hashtable();
		internal Hashtable MappingList = new Hashtable();
		internal Hashtable TimestampList = new Hashtable();
		internal Hashtable TraceList = new Hashtable();
		internal Hashtable TraceFormatList = new Hashtable();
		internal Hashtable TraceGroupList = new Hashtable();
		internal Hashtable TraceViewList = new Hashtable();
		/// <summary>
		/// Initializes a new instance of the InkDefinitions class.
		/// </summary>
		public InkDefinitions() 
		{
		}
	}

}
