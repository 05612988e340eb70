/*
 * Renders one or more streams. The public Render overloads turn a timeout into a cancellation
 * token, supply a default IStyleSource or copy a stream list into an array, then all end in
 * Render(context, styles, token, streams). The private helpers build traversal items from an
 * EpubPackage's root files. Each entry becomes a stream item or a document item according to its
 * lowercased type, and the first and last items are wrapped using the host. A stream item is
 * loaded with an ItemCollector registered. If that collector catches any record, the load is
 * thrown away and repeated with a fixed content type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Priority(PriorityLevel.NeverAllow)]
internal sealed partial class StreamRenderer : Renderer3<Stream>
{
	/// <summary>
	/// Holds the collector so OnCapture can serve as an Action&lt;IServiceCollection&gt;, which
	/// registers the collector as a ResourceBase3 service.
	/// </summary>
	private sealed class CaptureContext
	{
		public ItemCollector collector;

		internal void OnCapture(IServiceCollection services)
		{
			ServiceCollectionExtensions.AddInstance<ResourceBase3>(services, collector);
		}
	}

	private sealed class ItemCollector : ResourceBase3
	{
		private List<IDataRecord> items = new List<IDataRecord>();

		public override bool TryCollect(IDataRecord image)
		{
			// Only records whose GetByte() returns 1 are kept. The method always returns false
			// whether or not it kept the record.
			if (image.GetByte() == 1)
			{
				items.Add(image);
			}
			return false;
		}

		public List<IDataRecord> GetCollected()
		{
			return items;
		}
	}

	public override void Render(IRenderContext context, TimeSpan timeout, params Stream[] streams)
	{
		using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
		{
			// A negative timeout, such as the -1 ms passed by the overloads that take no timeout,
			// skips bivb. The token is then never armed with a timeout.
			if (timeout.TotalMilliseconds >= 0.0)
			{
				CancellationHelper.bivb(cancellationTokenSource, timeout);
			}
			Render(context, new IStyleSource(), cancellationTokenSource.Token, streams);
		}
	}

	public override void Render(IRenderContext context, CancellationToken token, params Stream[] streams)
	{
		Render(context, new IStyleSource(), token, streams);
	}

	public void Render(IRenderContext context, Stream stream, IStyleSource styles)
	{
		Render(context, stream, styles, TimeSpan.FromMilliseconds(-1.0));
	}

	public void Render(IRenderContext context, Stream stream, IStyleSource styles, TimeSpan timeout)
	{
		using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
		{
			if (timeout.TotalMilliseconds >= 0.0)
			{
				CancellationHelper.bivb(cancellationTokenSource, timeout);
			}
			Render(context, styles, cancellationTokenSource.Token, stream);
		}
	}

	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource styles)
	{
		Render(context, streams, styles, TimeSpan.FromMilliseconds(-1.0));
	}

	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource styles, TimeSpan timeout)
	{
		// The stream list is copied into an array because the final overload takes params
		// Stream[].
		Stream[] array = new Stream[streams.Count];
		streams.CopyTo(array, 0);
		using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
		{
			if (timeout.TotalMilliseconds >= 0.0)
			{
				CancellationHelper.bivb(cancellationTokenSource, timeout);
			}
			Render(context, styles, cancellationTokenSource.Token, array);
		}
	}

	/// <summary>
	/// Returns the dsyn() result of the first root file that gives a non-null one, or null when
	/// none does.
	/// </summary>
	private odm.odn FindFirstEntry(EpubPackage package)
	{
		odm.odn entry = null;
		foreach (odm item in package.GetRootFiles())
		{
			odm.odn candidate = item.dsyn();
			if (candidate != null)
			{
				entry = candidate;
			}
			if (entry != null)
			{
				return entry;
			}
		}
		return null;
	}

	private void CollectItems(CreationContext document, EpubPackage package, List<TraversalBase> items, ComponentHostBase host, CancellationToken token)
	{
		List<TraversalBase> list = new List<TraversalBase>();
		foreach (odm item in package.GetRootFiles())
		{
			odm.odn[] entries = item.dsyo();
			for (int i = 0; i < entries.Length; i++)
			{
				odm.odn entry = entries[i];
				// The entry type is lowercased with the invariant culture so its casing does not
				// matter. Entries whose type matches neither string are skipped, and the rest keep
				// their order across root files.
				string text = entry.dsyy().ToLower(CultureInfo.InvariantCulture);
				if (text == StringTable5.Lookup(-844941550))
				{
					list.Add(CreateStreamItem(entry, document, token));
				}
				else if (text == StringTable5.Lookup(-844740542))
				{
					list.Add(CreateDocumentItem(entry, document));
				}
			}
		}
		if (list.Count > 0)
		{
			// With a single item both lines hit index 0. The item is wrapped first in ajm, and
			// that wrapper is then wrapped in lnj.
			list[0] = new ajm(list[0], host);
			list[list.Count - 1] = new lnj(list[list.Count - 1], host);
		}
		items.AddRange(list);
	}

	private TraversalBase CreateDocumentItem(odm.odn anchor, CreationContext document)
	{
		DocumentStream2 uri = document.Network.__nee0972bbbc2a5e6b2b10f2da(new ContentResponse(anchor.dsyw()));
		SourceDocument source = (SourceDocument)document.gqxj().gqyb(uri);
		// The source and document stay bound to this renderer while rkr is constructed. The
		// binding scope ends when the method returns.
		using (Subscriptions.ValueBindings.BindTagged(this, new Tuple<object, CreationContext>(source, document)))
		{
			return new rkr(this, source);
		}
	}

	private TraversalBase CreateStreamItem(odm.odn anchor, CreationContext document, CancellationToken token)
	{
		CaptureContext capture = new CaptureContext();
		capture.collector = new ItemCollector();
		DocumentStream2 uri = document.Network.__nee0972bbbc2a5e6b2b10f2da(new ContentResponse(anchor.dsyw()));
		// Before loading, the resource is tagged with the entry's own content type.
		uri.edbm().exli().ftin((ContentTypeValue)anchor.dsyy());
		CreationContext obj = document.gqxj();
		Context4 loaded;
		// The collector is registered only for the duration of this single gqyb load.
		using (obj.gqxk(new Action<IServiceCollection>(capture.OnCapture)))
		{
			loaded = (Context4)obj.gqyb(uri);
		}
		// If the collector caught any record, the first result is disposed and the resource is
		// fetched again with content type AttributeNames.nmo.dirl.
		if (capture.collector.GetCollected().Count > 0)
		{
			loaded.Dispose();
			uri = document.Network.__nee0972bbbc2a5e6b2b10f2da(new ContentResponse(anchor.dsyw()));
			uri.edbm().exli().ftin(AttributeNames.nmo.dirl);
			loaded = (Context4)document.gqxj().gqyb(uri);
		}
		// The loaded result is cast to DocumentContext and wrapped together with the caller's
		// token.
		return new IResultSink2(this, (DocumentContext)loaded, token);
	}
}
