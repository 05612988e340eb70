using DraneZo;
using DraneZo.Facades;
using System.IO;

internal sealed class CgmToPdfConverter : PdfProducer {
	/// <summary>
	/// The input must be a closed shape, otherwise it is rejected before any layout is done.
	/// </summary>
	internal override void Produce(Stream input, Stream output) {
		CgmImportOptions cgmImportOptions = (CgmImportOptions)options;
		GeometryReader reader = new GeometryReader(input);
		if (!reader.IsClosedShape()) {
			throw new InvalidCgmFileFormatException(StringDecoder2.GetString(1581037353));
		}
		LayoutProvider layoutProvider = new LayoutProvider();
		System.Drawing.SizeF sizeF = cgmImportOptions.PageSize;
		System.Drawing.SizeF sizeF2;
		// When no page size is set, the default is 2480 x 3508, which is the size of A4 at 300
		// dpi.
		if (sizeF.IsEmpty) {
			sizeF2 = new System.Drawing.SizeF(2480f, 3508f);
		} else {
			sizeF2 = cgmImportOptions.PageSize;
		}
		// Pages are sent to the renderer in split order, and Flush runs only after every page has
		// been sent.
		SizedItem[] array = ((ILineBreaker)layoutProvider).Split(reader, sizeF2);
		ForwardingRenderer renderer = new ForwardingRenderer(output);
		for (int i = 0; i < array.Length; i++) {
			renderer.Dispatch(array[i]);
		}
		renderer.Flush();
	}
}
