/*
 * Chooses a stream wrapper by flag. Each method returns one class when wrapped is false and
 * another when it is true, passing the stream through unchanged.
 */
using System.IO;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal static class StreamFactory4
{
	internal static System.IO.Stream WrapPrimary(System.IO.Stream stream, bool wrapped)
	{
		if (!wrapped)
		{
			return new ejv(stream);
		}
		return new StreamWrapper3(stream);
	}

	internal static System.IO.Stream WrapSecondary(System.IO.Stream stream, bool wrapped)
	{
		if (!wrapped)
		{
			return new gci(stream);
		}
		return new ctm(stream);
	}
}
