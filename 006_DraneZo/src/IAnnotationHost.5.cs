/// <summary>
/// Host contract: attach a context, chain another host, test for or remove writers, read a tag.
/// </summary>
internal interface IAnnotationHost
{void Attach(IGraphicsContext7 p0);
	void AttachHost(IAnnotationHost p0);
	bool Contains(IPdfGraphicsWriter p0);
	bool Remove(IPdfGraphicsWriter p0);
	IAnnotationHost GetTag();
}
