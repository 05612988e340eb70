/*
 * XMP field container enumerable over IXmpField, with a string indexer emitted under the name
 * ItemByName.
 */
namespace DraneZo
{
	internal interface IXmpContainer : IItemList2, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable, INamespaceResolver, IXmpField, IXmlNodeHolder
	{
		[System.Runtime.CompilerServices.IndexerName("ItemByName")]
		IXmpField this[string p0]
		{
			get;
		}

	}
}
