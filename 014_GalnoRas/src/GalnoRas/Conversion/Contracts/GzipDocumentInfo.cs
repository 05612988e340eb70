using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
	/// <summary>
	/// Represents GZIP document information.
	/// </summary>
	public class GzipDocumentInfo : DocumentInfo
	{
		/// <summary>
		/// No archive tree is built for this format, unlike the hierarchical archive types.
		/// </summary>
		internal GzipDocumentInfo(FileType format, long size)
			: base(format, size)
		{
		}
	}
}
