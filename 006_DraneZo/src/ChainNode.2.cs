/*
 * Hands a document list to cepw through ReplaceDocument when cepw is a CacheHost, and returns
 * itself so Configure can be chained. With any other cepw, null included, the list is dropped.
 */
using System.Collections.Generic;

internal sealed class ChainNode : BuildStepBase
{
	internal override BuildStepBase Configure(List<string> documents = null)
	{
		this.__n4f6d36a613abdd9750c823e3(documents);
		return this;
	}

	internal override void __n4f6d36a613abdd9750c823e3(List<string> documents)
	{
		if (this.cepw is CacheHost)
		{
			((CacheHost)this.cepw).ReplaceDocument(documents);
		}
	}
}
