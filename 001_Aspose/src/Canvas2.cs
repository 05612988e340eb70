/*
 * Buffers drawing content in a memory stream through an IHeaderWriter, then emits it as one stream
 * object through a PdfWriter2. The Write helpers append text, operators, raw bytes and six-number
 * matrices to that buffer. Write takes the compressed path when UseCompression is set and
 * byzq.GetKeyStore().asem() is not null, otherwise the plain path. Both paths run WriteContent,
 * pass the buffer through the lazily created filter from GetColorSpace, and dispose it afterwards.
 */
using System.IO;
using System.Text;

internal class Canvas2 : FontMetricsBase
{
	private MemoryStream stream;

	private IHeaderWriter writer;

	private StreamFilter filter;

	protected bool UseCompression = true;

	public Canvas2(BlockStore store)
		: base(store)
	{
		stream = new MemoryStream();
		writer = new IHeaderWriter(stream);
	}

	internal Stream GetStream()
	{
		return stream;
	}

	internal void WriteText(string s)
	{
		writer.tgi(s);
	}

	public void WriteLine(string s)
	{
		writer.tgk(s);
	}

	internal void WriteOperator(string s)
	{
		writer.tgj(s);
	}

	internal void WriteBytes(byte[] bytes, int offset, int length)
	{
		writer.tgj(bytes, offset, length);
	}

	internal void WriteByte(byte b)
	{
		writer.tgi(b);
	}

	/// <summary>
	/// Formats the six numbers with the given digits, separated by spaces, then appends s; for
	/// example, a translation gives 1 0 0 1 10 20 followed by the operator.
	/// </summary>
	internal void WriteMatrix(float a, float b, float c, float d, float e, float f, string s, int digits)
	{
		StringBuilder stringBuilder = new StringBuilder(128);
		IHeaderWriter.tgi(a, digits, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(b, digits, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(c, digits, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(d, digits, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(e, digits, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(f, digits, stringBuilder);
		stringBuilder.Append(' ');
		stringBuilder.Append(s);
		WriteOperator(stringBuilder.ToString());
	}

	internal void WriteMatrixArray(float[] matrix, string s, int digits)
	{
		WriteMatrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5], s, digits);
	}

	internal void WriteMatrixObject(System.Drawing.Drawing2D.Matrix matrix, string s, int digits)
	{
		// Matrix.Elements yields six values in the order m11, m12, m21, m22, dx, dy, which
		// WriteMatrixArray passes on unchanged.
		WriteMatrixArray(matrix.Elements, s, digits);
	}

	internal void WriteRaw(string s)
	{
		writer.tgl(s);
	}

	internal void WriteData(byte[] bytes)
	{
		writer.tgj(bytes);
	}

	[BoolFlag(true)]
	internal virtual void WriteContent(PdfWriter2 pdfWriter)
	{
	}

	public void WriteToPage(PdfWriter2 pdfWriter)
	{
		pdfWriter.bfug(this);
		pdfWriter.tgl();
		WriteContent(pdfWriter);
		MemoryStream memoryStream = stream;
		if (GetColorSpace() != null)
		{
			memoryStream = GetColorSpace().Decode(stream);
		}
		// The length entry is taken after filtering so that it matches the bytes copied below, not
		// the raw buffer.
		pdfWriter.tgi(StringTable.xjd(-301248182), memoryStream.Length);
		if (GetColorSpace() != null)
		{
			GetColorSpace().WriteFilterEntry(pdfWriter);
		}
		pdfWriter.tgm();
		pdfWriter.tgi(StringTable.xjd(-301293407));
		memoryStream.WriteTo(pdfWriter.tgi());
		// The buffer is disposed and the field set to null, so a second Write on this instance has
		// no stream left to read.
		stream.Dispose();
		memoryStream.Dispose();
		stream = null;
		memoryStream = null;
		pdfWriter.tgi(StringTable.xjd(-301246795));
		pdfWriter.bfuh(this);
	}

	public void WriteToPageCompressed(PdfWriter2 pdfWriter)
	{
		pdfWriter.bfug(this);
		pdfWriter.tgl();
		WriteContent(pdfWriter);
		MemoryStream memoryStream = stream;
		if (GetColorSpace() != null)
		{
			memoryStream = GetColorSpace().Decode(stream);
		}
		PdfEncryptionHandler au2 = byzq.GetSettings();
		au2.kyc(this);
		// The settings object is first given this canvas, then transforms the bytes, and the
		// length below is read from the transformed stream.
		memoryStream = au2.kyc(memoryStream);
		pdfWriter.tgi(StringTable.xjd(-301248182), memoryStream.Length);
		if (GetColorSpace() != null)
		{
			GetColorSpace().WriteFilterEntry(pdfWriter);
		}
		pdfWriter.tgm();
		pdfWriter.tgi(StringTable.xjd(-301293407));
		memoryStream.WriteTo(pdfWriter.tgi());
		stream.Dispose();
		memoryStream.Dispose();
		stream = null;
		memoryStream = null;
		pdfWriter.tgi(StringTable.xjd(-301246795));
		pdfWriter.bfuh(this);
	}

	public override void Write(PdfWriter2 pdfWriter)
	{
		if (UseCompression && byzq.GetKeyStore().asem() != null)
		{
			WriteToPageCompressed(pdfWriter);
		}
		else
		{
			WriteToPage(pdfWriter);
		}
	}

	internal StreamFilter GetColorSpace()
	{
		if (filter == null)
		{
			filter = CreateColorSpace();
		}
		return filter;
	}

	protected virtual StreamFilter CreateColorSpace()
	{
		return StreamFilter.CreateDecoder(CreateColorSpaceSource());
	}

	protected virtual FilterKind CreateColorSpaceSource()
	{
		return byzq.GetKeyStore().asdw();
	}
}
