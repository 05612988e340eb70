/*
 * When the first 12 bytes of the section read as ASCII "CONTBOUNDARY", the constructor returns
 * right after the base constructor stores the raw bytes.
 */
using System;
using System.Text;

namespace Aspose.Cells.Kindle
{
	internal class ContSection : Section
	{
		private bool DUMP = true;

		public ContSection(Section section)
			: base(section.Raw)
		{
			// Raw must hold at least 12 bytes, or Array.Copy throws.
			byte[] header = new byte[12];
			Array.Copy(Raw, 0, header, 0, 12);
			string marker = Encoding.ASCII.GetString(header);
			if (marker == "CONTBOUNDARY")
			{
				return;
			}
			if (DUMP)
			{
				uint value = BitConverter.ToUInt32(Raw, 12);
				byte[] payload = new byte[Raw.Length - 48];
				Array.Copy(Raw, 48, payload, 0, payload.Length);
			}
		}
	}
}
