/*
 * Reads ResizableBox records from the stream by handing it to SerializationHelper.LoadXmlRecords.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ElementReader3
{
		public static List<ResizableBox> ReadElements(Stream input, ConversionContext context)
		{
			Stream stream = input;
			return SerializationHelper.LoadXmlRecords(stream);
		}
}
