/*
 * Name-value map that enumerates string-keyed INode2 pairs and exposes items, a processor, a child
 * source, a metric series and a flag.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeCollection : INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, IEnumerable
{
    ryc GetItems();
    IDataProcessor GetProcessor();
    IChildSource GetChildSource();
    IMetricSeries GetMetricSeries();
    IFlag GetFlag();
}
