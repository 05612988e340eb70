/*
 * A factory that creates elements, data providers, encoded text and stream sources.
 */
using DraneZo;

internal interface IElementFactory
{
	eug CreateElement(xlc p0);

	IDataProvider CreateDataProvider(dpl p0, ofz p1);

	IEncodedText CreateEncodedText(dpl p0);

	IStreamSource3 CreateStreamSource(ahv p0, ifp p1);
}
