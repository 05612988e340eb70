/*
 * Base for nodes that hold a document handle, a lazily created stream provider and a list of
 * items. A node sends a region's position, size and optional attributes into XML through a
 * CallRequest.
 */
using System.Collections.Generic;

internal abstract class RenderableNode : IRenderable2
{
	protected DocumentHandle documentHandle;

	protected IResourceStreamProvider streamProvider;

	protected List<IItem> items;

	public void AddItems(List<IItem> newItems)
	{
		if (items == null)
		{
			// The caller's list itself becomes the stored list, so later AddItems calls append
			// into that same list.
			SetItems(newItems);
			return;
		}
		items.AddRange(newItems);
	}

	public void SetItems(List<IItem> newItems)
	{
		items = newItems;
	}

	public List<IItem> GetItems()
	{
		return items;
	}

	public override void Attach(DocumentHandle handle)
	{
		// Stored before ApplyFilters runs, because ApplyFilters receives the handle through
		// GetContext.
		documentHandle = handle;
		StreamSourceBase source = eaxt.fbos().ednv();
		IIntegerMapper[] nodeListeners = new IIntegerMapper[1]
		{
			new RegistrationHandler(source.IsEnabled())
		};
		source.ApplyFilters(GetContext(), nodeListeners);
	}

	protected ConstantTable CreateShape(ArgumentSet arguments)
	{
		// The key and index are read from the arguments by property id, and the key's minor value
		// is passed along with them.
		CacheKey3 key = (CacheKey3)arguments.anvo(PropertyRegistry.VyId);
		int index = (int)arguments.anvo(PropertyRegistry.IntegerId);
		return documentHandle.gzhw(key, index, key.GetMinor());
	}

	protected CallRequest CreateRequest()
	{
		return new CallRequest(this, __naadc60dd76b429e388417a80());
	}

	protected virtual CallRequest BuildRequest(int x, int y, int width, int height, Dictionary<AttributeKey2, string> attributes)
	{
		CallRequest request = CreateRequest();
		request.fsyb(eaxt);
		request.fsyd(StringTable5.Lookup(-844738425), width);
		request.fsyd(StringTable5.Lookup(-844736841), height);
		request.fsyd(StringTable5.Lookup(-843826951), x);
		request.fsyd(StringTable5.Lookup(-843827058), y);
		request.fsyd(StringTable5.Lookup(-843827053), eayf());
		// The attributes entry is added only when attributes is non-null. The five numeric entries
		// are always added.
		if (attributes != null)
		{
			request.fsyd(StringTable5.Lookup(-843827040), attributes);
		}
		return request;
	}

	public void WriteRegionToXml(System.Xml.XmlDocument document, string name, System.Drawing.RectangleF region, Dictionary<AttributeKey2, string> attributes)
	{
		// Offsets the region by eaxv and eaxu.gsne() after truncating each float toward zero. For
		// example, X 3.7 with eaxv 10 gives 13.
		int x = eaxv + (int)region.X;
		int y = eaxu.gsne() + (int)region.Y;
		int width = (int)region.Width;
		int height = (int)region.Height;
		CallRequest request = BuildRequest(x, y, width, height, attributes);
		eaym(request, document, name);
	}

	public IResourceStreamProvider GetCache()
	{
		// Created on first use and then reused for later calls.
		if (streamProvider == null)
		{
			streamProvider = new StreamProvider(eaxt);
		}
		return streamProvider;
	}

	public DocumentHandle GetContext()
	{
		return documentHandle;
	}
}
