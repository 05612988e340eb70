/*
 * Script-visible link element whose string properties read and write attributes through
 * GetAttribute and SetAttribute, with an empty string as the read default. Each change to the rel
 * attribute passes through ProcessRel, which disposes the current loader and creates a
 * StylesheetLoader when the lowercased value matches one decoded string. The loader's
 * SheetLoadContext fetches the sheet over the host session's network and binds its text through
 * the font catalog, while SheetLoadNotifier dispatches script events on the element. Disposing the
 * element disposes its loader, which cancels pending work, removes the sheet from the document and
 * runs any pending completion.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLLinkElement")]
[Scope(ElementKind.Element)]
internal sealed partial class LinkElement2 : DomElement, ISheetReference
{
	/// <summary>
	/// Keeps the owning element and a one-byte kind tag; Sheet reads the tag before it casts the
	/// loader, and Dispose clears the owner, so subclasses must read GetOwner before they call the
	/// base DisposeCore.
	/// </summary>
	private class LinkLoaderBase : IDisposable
	{
		private LinkElement2 owner;

		private byte kind;

		protected LinkLoaderBase(LinkElement2 element, byte loaderKind)
		{
			SetOwner(element);
			SetKind(loaderKind);
		}

		public LinkElement2 GetOwner()
		{
			return owner;
		}

		private void SetOwner(LinkElement2 element)
		{
			owner = element;
		}

		public byte GetKind()
		{
			return kind;
		}

		private void SetKind(byte loaderKind)
		{
			kind = loaderKind;
		}

		protected virtual void DisposeCore(bool disposing)
		{
			if (disposing)
			{
				SetOwner(null);
			}
		}

		public void Dispose()
		{
			DisposeCore(disposing: true);
			GC.SuppressFinalize(this);
		}
	}

	private sealed partial class StylesheetLoader : LinkLoaderBase
	{
		[Serializable]
		internal sealed class NoOpHolder
		{
			public static readonly NoOpHolder Instance = new NoOpHolder();

			internal void DoNothing()
			{
			}
		}

		internal sealed class SheetLoadContext
		{
			public StylesheetLoader loader;

			public LinkElement2 element;

			public DomDocument window;

			public Url request;

			public DocumentSession2 host;

			public IFontCatalog2 factory;

			public WorkQueue2 queue;

			/// <summary>
			/// Swaps the shared noOp delegate into completion so that at most one caller unlocks
			/// document mutations; any call after the first finds noOp already there and does
			/// nothing, including when completion started as null.
			/// </summary>
			internal void FinishLoad()
			{
				if (Interlocked.Exchange(ref loader.completion, noOp) != noOp)
				{
					Node4.NodeAccess.GetUserData(window).UnlockMutations(Node4.NodeMutationEvents.MutationLock);
				}
			}

			/// <summary>
			/// Sends one request for the sheet's Url and binds text only on a success status; on
			/// any other status the sheet is left unchanged and no error is raised, and the reader,
			/// response and options are disposed in the reverse order of their creation.
			/// </summary>
			internal void LoadSheetText()
			{
				HttpRequestOptions options = new HttpRequestOptions(request);
				try
				{
					ResponseWrapper response = host.Network.Send(options);
					try
					{
						if (response.IsSuccessStatusCode())
						{
							StreamReader reader = new StreamReader(response.GetContent().ReadAsStream(), EncodingLookup.GetEncoding(response.GetData().GetContentType().GetCharset()));
							try
							{
								// The whole body is read into one string, decoded with the
								// encoding looked up from the response content type's charset.
								factory.Bind(loader.sheet, reader.ReadToEnd());
							}
							finally
							{
								((IDisposable)reader)?.Dispose();
							}
						}
					}
					finally
					{
						((IDisposable)response)?.Dispose();
					}
				}
				finally
				{
					((IDisposable)options)?.Dispose();
				}
			}
		}

		internal sealed class SheetLoadNotifier
		{
			public ILogSink3 loadEvent;

			public SheetLoadContext context;

			/// <summary>
			/// Both dispatch methods reach the element through the shared context, so context must
			/// be set before either runs.
			/// </summary>
			internal void DispatchLoadStart()
			{
				context.element.DispatchEvent(loadEvent.Log(StringDecoder2.GetString(1580435103)));
			}

			internal void DispatchLoadEnd()
			{
				context.element.DispatchEvent(loadEvent.Log(StringDecoder2.GetString(1580488331)));
			}
		}

		private Action completion;

		private ResolvedResource sheet;

		private CancellationTokenSource cancellation;

		/// <summary>
		/// Shared sentinel that FinishLoad compares by reference to tell a finished load from a
		/// pending one.
		/// </summary>
		private static readonly Action noOp = NoOpHolder.Instance.DoNothing;

		public StyleSheet GetSheet()
		{
			return sheet;
		}

		/// <summary>
		/// Cancels first so in-flight work stops, then removes the sheet from the owner document's
		/// style sheets, then runs any pending completion; all of this must precede the base call,
		/// which clears the owner that GetOwner returns.
		/// </summary>
		protected override void DisposeCore(bool disposing)
		{
			if (disposing)
			{
				cancellation.Cancel();
				if (sheet != null)
				{
					((IRuleCollection2)GetOwner().OwnerDocument.StyleSheets).Remove(sheet);
				}
				if (completion != null)
				{
					completion();
				}
			}
			base.DisposeCore(disposing);
		}
	}

	internal static class LinkRelHelper
	{
		public static void ApplyRel(LinkElement2 element, string rel)
		{
			element.ProcessRel(rel);
		}
	}

	private LinkLoaderBase loader;

	private readonly TokenList relList;

	internal LinkElement2(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		relList = BlobFactory.CreateBlob(this, Config2.CatalogKeys.Rel);
	}

	[Tag("relList")]
	public TokenList RelList => relList;

	[Tag("disabled")]
	public bool Disabled
	{
		get
		{
			return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey042);
		}
		set
		{
			Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey042, value);
		}
	}

	[Tag("charset")]
	public string Charset
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Charset, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Charset, value);
		}
	}

	[Tag("href")]
	public string Href
	{
		get
		{
			string text = GetAttribute(Config2.CatalogKeys.Href, string.Empty);
			// Every occurrence of one decoded string in the stored href is replaced with another
			// on each read; the stored attribute itself is not changed.
			if (text != null && text.IndexOf(StringDecoder2.GetString(1580669167)) != -1)
			{
				text = text.Replace(StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030));
			}
			return text;
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Href, value);
		}
	}

	[Tag("hreflang")]
	public string Hreflang
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey008, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey008, value);
		}
	}

	[Tag("media")]
	public string Media
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey066, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey066, value);
		}
	}

	[Tag("rel")]
	public string Rel
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Rel, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Rel, value);
		}
	}

	[Tag("rev")]
	public string Rev
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Rev, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Rev, value);
		}
	}

	[Tag("target")]
	public string Target
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey025, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey025, value);
		}
	}

	[Tag("type")]
	public string Type
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Type, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Type, value);
		}
	}

	public SheetBase Sheet
	{
		get
		{
			if (loader != null)
			{
				// Kind 14 marks a StylesheetLoader; a loader of any other kind, or no loader,
				// gives null.
				if (loader.GetKind() == 14)
				{
					return ((StylesheetLoader)loader).GetSheet();
				}
				return null;
			}
			return null;
		}
	}

	internal override void OnAttributeChanged(QualifiedName name, NullableText oldValue, NullableText newValue, ChangeContext context)
	{
		ComponentKey item = Accessors.GetKind(name);
		// A rel change rebuilds the loader before the base handler runs; other attributes go
		// straight to the base.
		if (Config2.CatalogKeys.Rel.Equals(item.Key))
		{
			ProcessRel(newValue.GetText());
		}
		base.OnAttributeChanged(name, oldValue, newValue, context);
	}

	protected override void Dispose2(bool disposing)
	{
		if (loader != null)
		{
			loader.Dispose();
		}
		base.Dispose2(disposing);
	}

	/// <summary>
	/// Always drops the previous loader first, so a null rel leaves the element with no loader at
	/// all.
	/// </summary>
	private void ProcessRel(string rel)
	{
		if (loader != null)
		{
			loader.Dispose();
			loader = null;
		}
		if (rel == null)
		{
			return;
		}
		string text = rel.ToLowerInvariant();
		// The length and first-character tests reject most values before the full string
		// comparison.
		if (text.Length == 10 && text[0] == 's' && text == StringDecoder2.GetString(1580725032))
		{
			loader = new StylesheetLoader(this);
		}
	}
}
