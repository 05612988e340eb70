/*
 * Turns URLs and paths into references by resolving them against the current session's locator and
 * keeping one stored entry per distinct location. BeginScope swaps in a new session and returns a
 * disposable that restores the previous one, so scopes must be disposed innermost first.
 * ResolveWith parses the location, looks up or creates an entry through a caller-supplied factory,
 * and passes a not-yet-hidden entry once to the session's primary handle. It then returns either
 * the raw url or a theme-built reference. Requests go to the attached ResponseCache when one is
 * set, otherwise to the context's Network.
 */
using System;
using System.Collections.Generic;
using System.IO;
internal sealed class ResourceResolver3
{
	private readonly IList<TaggedElementBase> entries;
	private DocumentSession2 context;
	private ResourceContext3 session;
	private IScriptEngine loader;
	private TaskTracker pathMapper;
	private ResponseCache host;
	public ResourceResolver3(DocumentSession2 context)
	{
		SetContext(context);
		// When the context supplies no loader, the value from DateTimeFactory.Default.Now() is
		// used instead.
		SetLoader(context.dzow() ?? DateTimeFactory.Default.Now());
		entries = new List<TaggedElementBase>();
	}
	internal DocumentSession2 GetContext()
	{
		ResourceResolver3 obj = this;
		DocumentSession2 result = obj.context;
		return result;
	}
	private void SetContext(DocumentSession2 value)
	{
		context = value;
	}
	internal ResourceContext3 GetSession()
	{
		ResourceResolver3 obj = this;
		ResourceContext3 result = obj.session;
		return result;
	}
	private void SetSession(ResourceContext3 value)
	{
		session = value;
	}
	internal int GetResultCount()
	{
		ResourceResolver3 obj = this;
		int result = obj.entries.Count;
		return result;
	}
	internal IScriptEngine GetLoader()
	{
		ResourceResolver3 obj = this;
		IScriptEngine result = obj.loader;
		return result;
	}
	private void SetLoader(IScriptEngine value)
	{
		loader = value;
	}
	internal TaskTracker GetPathMapper()
	{
		ResourceResolver3 obj = this;
		TaskTracker result = obj.pathMapper;
		return result;
	}
	internal void SetPathMapper(TaskTracker value)
	{
		pathMapper = value;
	}
	internal ResponseCache GetHost()
	{
		ResourceResolver3 obj = this;
		ResponseCache result = obj.host;
		return result;
	}
	internal void SetHost(ResponseCache value)
	{
		host = value;
	}
	/// <summary>
	/// This differs from Resolve's test: a host that is set but not fetching still serves Resolve,
	/// yet ResolveWith then takes the theme path.
	/// </summary>
	internal bool IsHostAttached()
	{
		if (GetHost() != null)
		{
			bool result = GetHost().IsFetchActive();
			return result;
		}
		return false;
	}
	public ResponseWrapper Resolve(HttpRequestOptions request)
	{
		ResponseWrapper result = Resolve(request, false);
		return result;
	}
	/// <summary>
	/// A set host receives every request along with the reload flag; without one, the context's
	/// Network creates the response and reload is ignored.
	/// </summary>
	public ResponseWrapper Resolve(HttpRequestOptions request, bool reload)
	{
		if (GetHost() != null)
		{
			ResponseWrapper result = GetHost().GetResponse(request, reload);
			return result;
		}
		IExpressionEvaluator3 network = GetContext().Network;
		ResponseWrapper result2 = network.Create(request);
		return result2;
	}
	public string ResolveLocation(DomDocument document)
	{
		string result = ResolveSourced(document, document.Location.Href);
		return result;
	}
	public string ResolveRequest(StyleSheet styleSheet)
	{
		string result = ResolveRequestPath(styleSheet, styleSheet.__ne2b69954721615d70ea5ddd4());
		return result;
	}
	public string ResolveUrl(string url)
	{
		string result = ResolveUrl(url, null as List<MediaType>);
		return result;
	}
	public string ResolveUrl(string url, List<MediaType> mediaTypes)
	{
		// The resolve variants differ only in the entry type their factory builds from the raw
		// string and the absolute location.
		Func<string, Url, TaggedElementBase> func = delegate(string localFile, Url remoteLocation)
		{
			czi result = new czi(localFile, remoteLocation);
			return result;
		};
		string result2 = ResolveWith(url, func, mediaTypes);
		return result2;
	}
	public string ResolvePath(string path)
	{
		string result = ResolvePath(path, null as List<MediaType>);
		return result;
	}
	public string ResolvePath(string path, List<MediaType> mediaTypes)
	{
		Func<string, Url, TaggedElementBase> func = delegate(string input, Url uri)
		{
			ArrayNode2 result = new ArrayNode2(input, uri);
			return result;
		};
		string result2 = ResolveWith(path, func, mediaTypes);
		return result2;
	}
	public string ResolveSourced(Node4 source, string url)
	{
		Func<string, Url, TaggedElementBase> func = delegate(string localFile, Url remoteLocation)
		{
			yco result = new yco(localFile, remoteLocation, source);
			return result;
		};
		string result = ResolveWith(url, func);
		return result;
	}
	public string ResolveRequestPath(StyleSheet styleSheet, string url)
	{
		Func<string, Url, TaggedElementBase> func = delegate(string localFile, Url remoteLocation)
		{
			aasv result = new aasv(localFile, remoteLocation, styleSheet);
			return result;
		};
		string result = ResolveWith(url, func);
		return result;
	}
	public IDisposable BeginScope(Url url, ModelHolder holder)
	{
		IDisposable result = BeginScope(url, holder, new FeatureSetFactory());
		return result;
	}
	/// <summary>
	/// The session current at this call is restored on dispose; disposing an outer scope before an
	/// inner one leaves a stale session current.
	/// </summary>
	public IDisposable BeginScope(Url url, ModelHolder holder, FeatureSetFactory features)
	{
		ResourceContext3 previousSession = GetSession();
		ResourceContext3 value = new ResourceContext3(url, holder.GetModel(), GetContext(), features);
		SetSession(value);
		IDisposable result = Disposables.CreateScope(() => SetSession(previousSession));
		return result;
	}
	public IDisposable BeginScope(Url url)
	{
		ResourceContext3 savedSession = GetSession();
		// Inside an existing session only the locator changes on a clone; at top level a fresh
		// session is built from the url and context.
		SetSession((GetSession() != null) ? savedSession.CloneWithLocator(url) : new ResourceContext3(url, GetContext()));
		IDisposable result = Disposables.CreateScope(() => SetSession(savedSession));
		return result;
	}
	public Url GenerateUniqueName(Url url, MediaType mediaType)
	{
		// Needs a current session. For example, with no session file name and a pathname ending in
		// "logo", the extension comes from the media type; if that name is taken, the counter
		// starts at 0 and rises until no entry's role matches.
		string fileName = string.IsNullOrEmpty(GetSession().GetFileName()) ? Path.GetFileName(url.Pathname) : GetSession().GetFileName();
		string fileExtension = Path.GetExtension(fileName);
		string text = Path.GetFileNameWithoutExtension(fileName);
		if (string.IsNullOrEmpty(fileExtension))
		{
			fileExtension = MediaType.FileExtensionOf(mediaType);
		}
		Url candidate = new Url(text + fileExtension, GetSession().GetOutputDirectory());
		if (IsNameTaken(candidate))
		{
			int num = 0;
			do
			{
				candidate = new Url(string.Format(StringDecoder2.GetString(1580262132), text, num++, fileExtension), GetSession().GetOutputDirectory());
			}
			while (IsNameTaken(candidate));
		}
		return candidate;
	}
	public string ResolveWith(string url, Func<string, Url, TaggedElementBase> factory)
	{
		string result = ResolveWith(url, factory, null as List<MediaType>);
		return result;
	}
	private string ResolveWith(string url, Func<string, Url, TaggedElementBase> factory, List<MediaType> mediaTypes)
	{
		Url location;
		try
		{
			// A relative url is resolved against the session locator's Href; with no session or
			// locator, the url is parsed on its own.
			location = ((GetSession() != null && GetSession().GetLocator() != null) ? new Url(url, GetSession().GetLocator().Href) : new Url(url));
		}
		catch (MessageCarryingException ex)
		{
			// Only a parse failure carrying this specific detail (or DomException name below) is
			// swallowed, returning the url unchanged; any other failure propagates.
			if (ex.GetDetail() != StringDecoder2.GetString(1580423871))
			{
				throw;
			}
			string result = url;
			return result;
		}
		catch (DomException ex)
		{
			if (ex.Name != StringDecoder2.GetString(1580423871))
			{
				throw;
			}
			string result2 = url;
			return result2;
		}
		string result3 = ResolveWith(url, location, factory, mediaTypes);
		return result3;
	}
	private string ResolveWith(string url, Url location, Func<string, Url, TaggedElementBase> factory, List<MediaType> mediaTypes)
	{
		// The scope points the session locator at this location and is restored even when
		// processing throws.
		using (BeginScope(location))
		{
			GetSession().SetAttachments(mediaTypes);
			TaggedElementBase element = GetOrCreateEntry(url, location, factory);
			StreamContext stream = new StreamContext(element, this);
			bool isOnlyEntry = false;
			// Only an entry not yet marked hidden is marked and passed to the primary handle;
			// otherwise nothing is processed again.
			if (!element.IsHidden())
			{
				// Measured before processing: true when the list holds exactly one entry, as for
				// the first location resolved, and the caller then gets an empty string instead of
				// a reference.
				isOnlyEntry = entries.Count == 1;
				element.SetHidden(true);
				GetSession().GetPrimaryHandle().avjd(stream);
				// The handle's request is disposed before the handle itself once the primary
				// handle has finished with the stream.
				if (stream.GetHandle() != null)
				{
					if (stream.GetHandle().GetRequest() != null)
					{
						stream.GetHandle().GetRequest().Dispose();
					}
					stream.GetHandle().Dispose();
				}
				// Removing a failed entry means a later resolve of the same location creates, adds
				// and processes a new entry, and its name no longer counts as taken.
				if (stream.GetContext().GetElement().eomj() == sam.Failed)
				{
					entries.Remove(element);
				}
			}
			if (IsHostAttached())
			{
				string result = isOnlyEntry ? string.Empty : url;
				return result;
			}
			// Without an active host, the theme builds the reference from the element and the
			// stream's channel.
			string result2 = isOnlyEntry ? string.Empty : GetSession().GetTheme().__ne01a9a24f616850f713ad4f3(element.GetElement(), stream.GetChannel());
			return result2;
		}
	}
	private TaggedElementBase GetOrCreateEntry(string url, Url location, Func<string, Url, TaggedElementBase> factory)
	{
		TaggedElementBase existing = null;
		// For a known location a fresh element copies the stored one and the list is left
		// unchanged, so each location keeps one stored entry.
		if (TryFindEntry(location, ref existing))
		{
			TaggedElementBase created = factory(url, location);
			created.CopyFrom(existing);
			return created;
		}
		existing = factory(url, location);
		entries.Add(existing);
		return existing;
	}
	private bool TryFindEntry(Url location, ref TaggedElementBase found)
	{
		foreach (TaggedElementBase current in entries)
		{
			if (current.GetTag().IsEquivalentTo(location, true))
			{
				found = current;
				return true;
			}
		}
		return false;
	}
	private bool IsNameTaken(Url candidate)
	{
		foreach (TaggedElementBase current in entries)
		{
			// Each entry's role is compared linearly, so the cost grows with the number of
			// resolved entries.
			if (candidate.IsSameUrl(current.GetRole()))
			{
				return true;
			}
		}
		return false;
	}
}
