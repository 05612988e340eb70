using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
	/// <summary>
	/// Represents LZIP document information.
	/// </summary>
	public class LzipDocumentInfo : DocumentInfo
	{
		/// <summary>
		/// Carries only the base information.
		/// </summary>
		internal LzipDocumentInfo(FileType format, long size)
			: base(format, size)
		{
		}
	}
}
