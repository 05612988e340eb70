/*
 * Turns a VbaProject into a byte array: the name, the constants, data for some references and the
 * module source lines are encoded with the project's code-page encoding and concatenated without
 * separators. The whole buffer then goes through CertificateWrapper.TransformData with
 * CompressionMode2.Md5, and that result is returned.
 */
using System;
internal sealed class VbaProjectSerializer
{
	private Aspose.Diagram.Vba.VbaProject project;
	internal VbaProjectSerializer(Aspose.Diagram.Vba.VbaProject project)
	{
		this.project = project;
	}
	internal byte[] Serialize()
	{
		System.Text.Encoding encoding = this.project.CodePageEncoding;
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		byte[] bytes = encoding.GetBytes(this.project.Name);
		byte[] bytes2 = encoding.GetBytes(this.project.ProjectConstants);
		memoryStream.Write(bytes, 0, bytes.Length);
		memoryStream.Write(bytes2, 0, bytes2.Length);
		foreach (Aspose.Diagram.Vba.VbaProjectReference vbaProjectReference in this.project.References)
		{
			if (0 == vbaProjectReference.Type)
			{
				// A reference whose Type is 0 adds the single byte 123; types other than 0 and
				// Project add nothing.
				memoryStream.WriteByte(123);
			}
			else if (Aspose.Diagram.Vba.VbaProjectReferenceType.Project == vbaProjectReference.Type)
			{
				System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream();
				System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream2);
				byte[] bytes3 = encoding.GetBytes(vbaProjectReference.Libid);
				// Each string gets a 4-byte little-endian length and then its bytes; when
				// RelativeLibid is null it is left out entirely, length included.
				binaryWriter.Write((uint)bytes3.Length);
				binaryWriter.Write(bytes3, 0, bytes3.Length);
				if (vbaProjectReference.RelativeLibid != null)
				{
					byte[] bytes4 = encoding.GetBytes(vbaProjectReference.RelativeLibid);
					binaryWriter.Write((uint)bytes4.Length);
					binaryWriter.Write(bytes4, 0, bytes4.Length);
				}
				// The unchecked casts keep only the low bits, so a revision of 65537 is written as
				// 1.
				binaryWriter.Write((uint)this.project.ProjectVersion);
				binaryWriter.Write((ushort)this.project.ProjectRevision);
				binaryWriter.Write((byte)0);
				int num = 0;
				byte[] array = memoryStream2.ToArray();
				memoryStream2.Close();
				// Bytes are copied up to, not including, the first zero byte; the zero written
				// last guarantees the scan stops inside the array.
				for (byte b = array[num]; b != 0; b = array[num])
				{
					memoryStream.WriteByte(b);
					num++;
				}
			}
		}
		foreach (Aspose.Diagram.Vba.VbaModule vbaModule in this.project.Modules)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			String text = vbaModule.Codes;
			String text2 = text;
			// Each CR or LF ends a line, so a CR LF pair yields the line and then an empty string,
			// which the length check below drops.
			for (int i = 0; i < text2.Length; i++)
			{
				char c = text2[i];
				if (c == '\r' || c == '\n')
				{
					arrayList.Add(stringBuilder.ToString());
					stringBuilder = new System.Text.StringBuilder();
				}
				else
				{
					stringBuilder.Append(c);
				}
			}
			for (int j = 0; j < arrayList.Count; j++)
			{
				String value = (String)arrayList[j];
				// Empty lines and lines whose lower-cased text starts with this string-table
				// prefix are skipped; the rest are appended back to back with no line breaks.
				if (value.Length > 0 && !value.ToLower().StartsWith(StringTable.GetString2(-231438990)))
				{
					byte[] bytes5 = encoding.GetBytes(value);
					memoryStream.Write(bytes5, 0, bytes5.Length);
				}
			}
		}
		byte[] array2 = CertificateWrapper.TransformData(memoryStream.ToArray(), CompressionMode2.Md5);
		memoryStream.Close();
		return array2;
	}
}
