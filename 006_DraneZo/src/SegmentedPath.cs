internal abstract partial class SegmentedPath : IPropertyOwner, IDocumentNode, IFlowNode, PdfObject, INodeContainer
{
	protected IItemList3 cachedSegments;

	/// <summary>
	/// Casts GetNext(), so a node of another type makes this throw InvalidCastException.
	/// </summary>
	public INamedNodeCollection GetStore()
	{
		return (INamedNodeCollection)GetNext();
	}

	public INamedValue Settings()
	{
		// Returns null when the key is absent.
		if (GetStore().Contains(StringTable5.Lookup(-844737472)))
		{
			return GetStore().Get(StringTable5.Lookup(-844737472)).__n487f7410cdcd3a7db89440b4();
		}
		return null;
	}

	public ValueKind Owner()
	{
		int c = GetStore().Get(StringTable5.Lookup(-845037492)).__n7cd3014c58b48086f2484ecf().GetInt();
		return (ValueKind)c;
	}

	public IItemList3 Layout()
	{
		// Built once and cached: the stored list if present, else a new list of six numbers
		// created with this node; later calls ignore changes to the store.
		if (cachedSegments == null)
		{
			if (GetStore().Contains(StringTable5.Lookup(-844916127)))
			{
				cachedSegments = GetStore().Get(StringTable5.Lookup(-844916127)).__n11a3872c28fcfe6b207b95d2();
			}
			else
			{
				IItemList3 kel = PdfObjectFactory.fpya((INodeContainer)this, new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
				cachedSegments = kel;
			}
		}
		return cachedSegments;
	}
}
