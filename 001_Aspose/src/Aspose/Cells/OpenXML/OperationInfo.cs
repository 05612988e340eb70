using System.Collections;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Operation information
	/// </summary>
	class OperationInfo
	{
		/// <summary>
		/// Name of operator
		/// </summary>
		internal string optName;
		/// <summary>
		/// Parameter list
		/// </summary>
		internal ArrayList optParamList;
		/// <summary>
		/// Constructor
		/// </summary>
		public OperationInfo()
		{
		}
	}
}
