/*
 * Builds the trailing processing instruction, named by XmpConstants.XPacket, that marks an XMP
 * packet as writable or read-only.
 */
using System.Globalization;
using GalnoRas.Metadata.Internal;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpTrailerPI : IXmpType
	{
		private bool isWritable;

		public XmpTrailerPI(bool isWritable)
		{
			SetWritable(isWritable);
		}

		public bool IsWritable { get { return isWritable; } }
		internal void SetWritable(bool isWritable) { this.isWritable = isWritable; }

		/// <summary>
		/// A writable packet yields end="w", otherwise end="r". Invariant culture keeps the output
		/// independent of locale.
		/// </summary>
		public string GetXmpRepresentation()
		{
			return string.Format(CultureInfo.InvariantCulture, "<?{0} {1}?>",
				XmpConstants.XPacket, IsWritable ? "end=\"w\"" : "end=\"r\"");
		}
    }
}
