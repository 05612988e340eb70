/*
 * Turns cached font entries into layout processors that all feed one shared ProjectSink.
 * ProcessAll logs every cached entry under its display name with the session record interned for
 * that name, and returns the entry count. Generate visits only unresolved entries, marks each
 * resolved, picks a processor from the font's weight, extra data, the flag and the text mode, runs
 * its Setup, and finally calls the sink once. Rebind and ClearEntries keep the sink in step with
 * the generator's session and key counter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemGenerator : FontEntryCache
{
	private DataSession session;

	private ProjectSink sink;

	/// <summary>
	/// Filled once by the static constructor; Normalize only checks whether a font's biin name is a
	/// key here.
	/// </summary>
	private static readonly Dictionary<string, string> substitutions;

	/// <summary>
	/// Shared by both GetKeyName overloads; starts at 1 and is reset by ClearEntries.
	/// </summary>
	private int nextIndex = 1;

	public ItemGenerator(DataSession dataSession)
	{
		session = dataSession;
		sink = new ProjectSink(dataSession);
	}

	static ItemGenerator()
	{
		substitutions = new Dictionary<string, string>();
		substitutions[StringTable5.Lookup(-845046216)] = StringTable5.Lookup(-844999423);
		substitutions[StringTable5.Lookup(-845044522)] = StringTable5.Lookup(-844999423);
		substitutions[StringTable5.Lookup(-845046794)] = StringTable5.Lookup(-844714228);
		substitutions[StringTable5.Lookup(-845047011)] = StringTable5.Lookup(-844999423);
		substitutions[StringTable5.Lookup(-845046849)] = StringTable5.Lookup(-844769507);
	}

	public int ProcessAll()
	{
		ICollection<FontEntryCache.CacheEntry> entries = GetEntries();
		if (entries.Count > 0)
		{
			// The logger is opened only when there is something to write, and is handed back to
			// the session afterwards.
			ScopedLogger logger = session.__nbbd5ebac9086e03bb5be237f(StringTable5.Lookup(-845047351));
			using (IEnumerator<FontEntryCache.CacheEntry> enumerator = entries.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FontEntryCache.CacheEntry current = enumerator.Current;
					logger.Write(current.GetDisplayName(), session.Intern(current.GetDisplayName()));
				}
			}
			session.Release(logger);
		}
		return entries.Count;
	}

	public void Generate(bool flag, string text)
	{
		using (IEnumerator<FontEntryCache.CacheEntry> enumerator = GetEntries().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				FontEntryCache.CacheEntry current = enumerator.Current;
				// Marking the entry resolved first means a later Generate call skips it.
				if (!current.IsResolved())
				{
					current.SetResolved(true);
					TextLayoutBase layout = null;
					FontInstance font = current.__ne43937aa698e441fb4cbdde9();
					string text2 = font.GetName();
					// The alternate name wins, with spaces replaced, e.g. "Sans Bold" becomes
					// "Sans-Bold".
					if (font.GetAlternateName() != null)
					{
						text2 = font.GetAlternateName().Replace(' ', '-');
					}
					FlaggedNode extraData = font.GetExtraData();
					// Non-short-circuit &: all three checks run, and the branch needs flag true
					// plus at least one of them true.
					if ((!ConformanceLevelTask.IsConformanceRequested(current.__nfdba9b1932336ea9e0d8addd()) || extraData != null || font.GetOriginalName() != null) & flag)
					{
						// The descriptor is rebuilt from the entry's source, with argument 1000,
						// before any processor receives it.
						current.descriptor = (FontInstance)(object)current.__nfdba9b1932336ea9e0d8addd().__n05f985ecf000a5cdec08d196(1000f);
						ConfigSection section = font.GetBaseDictionary().GetNode(StringTable5.Lookup(-845036422));
						// Only weight 42 takes the byte-based branches; any other weight leaves
						// layout null and falls to the text checks below.
						if (font.GetWeight() == 42)
						{
							if (extraData != null && extraData.GetIsHidden() && !extraData.GetIsActive())
							{
								// Hidden but inactive extra data gets a FontResourceWriter with no
								// byte data.
								layout = new FontResourceWriter(session, current.GetDisplayName(), null, sink, section, current.descriptor);
							}
							else
							{
								ConfigSection fileSection = font.GetBaseDictionary().GetNode(StringTable5.Lookup(-844877577));
								byte[] array = null;
								if (fileSection != null)
								{
									// Bytes come from the optional file section's value list; if
									// either is missing, array stays null.
									ValueList3 values = fileSection.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-845041211));
									if (values != null)
									{
										array = ((ArrayNode)(object)values).GetBytes();
									}
								}
								if (extraData != null && extraData.GetIsActive())
								{
									// Active extra data selects SvgProcessor, and fxim(true) is
									// always set for it.
									layout = new SvgProcessor(session, current.GetDisplayName(), array, sink, section, current.descriptor);
									((FontWriterBase)(object)layout).fxim(true);
								}
								else
								{
									layout = new FontResourceWriter(session, current.GetDisplayName(), array, sink, section, current.descriptor);
									// Here fxim(true) is set only when the font reports a bold
									// override or its extra data is locked.
									if (font.HasBoldOverride() || (extraData != null && extraData.GetIsLocked()))
									{
										((FontWriterBase)(object)layout).fxim(true);
									}
								}
							}
						}
						// Any other text value gets a plain ConformanceLevelTask, as when embedding is off.
						if (layout == null)
						{
							if (text.Equals(StringTable5.Lookup(-844715627)))
							{
								layout = new TextProcessor(session, current.GetDisplayName(), sink, section);
							}
							else if (text.Equals(StringTable5.Lookup(-844715623)))
							{
								layout = ProcessorFactory2.grgb(session, current.GetDisplayName(), sink);
							}
							else
							{
								layout = new ConformanceLevelTask(session, current.GetDisplayName(), sink);
							}
						}
					}
					else
					{
						// Reached when flag is false, or when conformance is requested and the
						// font has neither extra data nor an original name.
						layout = new ConformanceLevelTask(session, current.GetDisplayName(), sink);
					}
					layout.Setup(current.__nfdba9b1932336ea9e0d8addd(), current.GetFallback(), text2);
				}
			}
		}
		// Called once after the loop, even when no entry was unresolved.
		sink.__n0d0e013e61578aad65bae562();
	}

	[SpecialName]
	public override IValueFormatter __n77d38615aaba0ac3167a0395()
	{
		return HandlerRegistry.GetInstance().Get(StringTable5.Lookup(-845045925));
	}

	/// <summary>
	/// Keeps the sink on the same session as the generator.
	/// </summary>
	public void Rebind(DataSession dataSession)
	{
		session = dataSession;
		sink.exxx(dataSession);
	}

	/// <summary>
	/// Overridden with an empty body, so registering an entry does no extra work in this class.
	/// </summary>
	protected internal override void RegisterEntry(FontEntryCache.CacheEntry entry, bool flag, string text)
	{
	}

	public override void ClearEntries()
	{
		// Key numbering restarts at 1 and the sink is reset, so key names can repeat across
		// clears.
		base.ClearEntries();
		nextIndex = 1;
		sink.__n129aabc99679f19f842381af();
	}

	/// <summary>
	/// When the biin name has a substitution entry, calls __n05f985ecf000a5cdec08d196 with biio and
	/// biii from the same source; the mapped value only decides whether that happens. The same font
	/// object is returned.
	/// </summary>
	protected internal override FontInstance Normalize(FontInstance font)
	{
		string substitute = (substitutions.ContainsKey(font.__nfdba9b1932336ea9e0d8addd().biin()) ? substitutions[font.__nfdba9b1932336ea9e0d8addd().biin()] : null);
		if (substitute != null)
		{
			font.__n05f985ecf000a5cdec08d196(font.__nfdba9b1932336ea9e0d8addd().biio(), font.__nfdba9b1932336ea9e0d8addd().biii());
		}
		return font;
	}

	/// <summary>
	/// Both overloads share nextIndex, so a font followed by a region gets the prefix plus 1, then
	/// the prefix plus 2.
	/// </summary>
	protected internal override string GetKeyName(TransformedFont font)
	{
		int num = nextIndex;
		nextIndex = num + 1;
		return StringTable5.Lookup(-844882035) + num.ToString();
	}

	protected internal override string GetKeyName(ClipRegion2 region)
	{
		int num = nextIndex;
		nextIndex = num + 1;
		return StringTable5.Lookup(-844882035) + num.ToString();
	}
}
