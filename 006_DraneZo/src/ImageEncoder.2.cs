/// <summary>
/// Image object of kind JBig2. Its constructor passes every argument, plus the context's serial
/// data, to PdfObjectFactory.gcwv and hands the result to ecco.
/// </summary>
internal sealed class ImageEncoder : prj
{
	public ImageEncoder(ISerialNode context, IMathKernel kernel, IStyleList styles, int height, int width, int offset, double[] decodeArray, IMatrixSource matrix, byte[] data)
	{
		ecco(PdfObjectFactory.gcwv(context.GetSerialData().__n751fb32b7ea51f12fb7610df(), kernel, styles, height, width, offset, matrix, decodeArray, data, out eccl));
	}

	internal override jht Kind()
	{
		return jht.JBig2;
	}
}
