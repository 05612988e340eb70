using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
	/// <summary>
	/// Represents JSON document information.
	/// </summary>
	public class JsonDocumentInfo : DocumentInfo
	{
		/// <summary>
		/// Carries only the base information.
		/// </summary>
		internal JsonDocumentInfo(FileType format, long size)
			: base(format, size)
		{
		}
	}
}
