/*
 * Two Render overloads differing only in the third argument, hwq or IPageContent. Both take a
 * CancellationToken and any number of ElementNode2 values.
 */
using System.Threading;

[pmt((kar)2)]
internal interface ContentRenderer
{
	void Render(IReaderSession p0, CancellationToken p1, hwq p2, params ElementNode2[] p3);

	void Render(IReaderSession p0, CancellationToken p1, IPageContent p2, params ElementNode2[] p3);
}
