/*
 * Passes a stream and a flag to ArrayConverter and reports format id 2.
 */
using System.IO;

internal sealed class StreamHandler : ArrayConverter
{
	//Constructor
	internal StreamHandler(Stream stream, bool b) : base(stream, b)
	{
	}

	internal override int FormatId
	{
		get
		{
			return 2;
		}
	}
}
