/*
 * Builds, on each call, a fresh chain of ten components. A single new stream list is handed to the
 * first component and to the last, so those two work on the same list instance.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class FilterChainFactory : FeatureSetFactory
{
	public override ItemCollection2 CreateAlternateComponents()
	{
		List<Stream> list = new List<Stream>();
		return new ItemCollection2
		{
			new StreamCollector(list),
			new WrappingDecorator(),
			new TextReportHandler(),
			new HiddenStateFilter(),
			new ElementHandler2(),
			new DocumentResolver(),
			new vig(),
			new FlushingVisitor(),
			new DocumentAction(),
			new StreamMerger(list)
		};
	}
}
