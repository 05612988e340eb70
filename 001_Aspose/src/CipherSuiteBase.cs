/*
 * Holds the negotiation state of one exchange and turns the peer's offer into a choice and a
 * reply. Initialize stores the context and loads the supported entries and indices. The peer's
 * offer then arrives through SetOfferedCodes and SetParameters, and SelectCode picks one code and
 * records it in Selected. BuildOutputParameters and AddChosenCandidate fill the reply map from the
 * peer's flags, the chosen code and the virtual hooks, which default to opting out so that a
 * subclass turns on each reply entry by overriding them. Flush clears per-exchange fields but
 * keeps the context and entry lists.
 */
using System;
using System.Collections.Generic;

internal abstract class CipherSuiteBase : ProcessingOptionsBase, IHandshakeHandler, IDiagnosticState
{
	protected HandshakeContext Context2;
	protected CellFill[] Entries2;
	protected int[] Indexes;
	protected int[] OfferedCodes;
	protected IDictionary<int, byte[]> Parameters;
	protected bool AllowCompression;
	protected short GroupId;
	protected bool SupportsRenegotiation;
	protected bool HasSecondary;
	protected TypedValue3 Extension;
	protected IList<VersionedPayload> Signatures;
	protected IList<TaggedValue2> Extras;
	protected int Selected;
	protected IList<RootNode> Candidates;
	protected RootNode Chosen;
	public abstract ISourceAdapter CreateSigner();
	/// <summary>
	/// This reply map is shared by BuildOutputParameters and AddChosenCandidate. Only Flush empties
	/// it, so entries build up across calls within one exchange.
	/// </summary>
	protected readonly IDictionary<int, byte[]> OutputParameters = new Dictionary<int, byte[]>();

	public CipherSuiteBase(KeyCombiner combiner) : base(combiner)
	{
	}

	protected virtual bool IsSupported()
	{
		return true;
	}

	protected virtual bool SupportsPadding()
	{
		return true;
	}

	protected virtual bool RequiresSignature()
	{
		return false;
	}

	protected virtual bool UsesEncryptThenMac()
	{
		return false;
	}

	protected virtual bool UsesExtendedMaster()
	{
		return false;
	}

	protected virtual string GetDisplayName()
	{
		return "No proper cell type is found.";
	}

	protected virtual int GetDefaultKeyLength()
	{
		return CharacterTables.GetBaseCode(25);
	}

	protected virtual int GetDefaultMacLength()
	{
		return CharacterTables.GetExtendedValue(260);
	}

	/// <summary>
	/// Takes the largest base code over the configured offsets. With no offsets configured the
	/// default is used, and an empty array yields 0.
	/// </summary>
	protected virtual int GetMaxKeyLength()
	{
		int length = 0;
		int[] offsets = Context2.GetConfiguration().GetTypeOffsets();
		if (offsets != null)
		{
			for (int i = 0; i < offsets.Length; i++)
			{
				length = Math.Max(length, CharacterTables.GetBaseCode(offsets[i]));
			}
		}
		else
		{
			length = GetDefaultKeyLength();
		}
		return length;
	}

	/// <summary>
	/// Takes the largest extended value over the offsets, but only when at least one offset is an
	/// extended base. Otherwise, including null or empty offsets, the computed size is dropped and
	/// the default is used.
	/// </summary>
	protected virtual int GetMaxBlockSize()
	{
		int size = 0;
		bool hasExtended = false;
		int[] offsets = Context2.GetConfiguration().GetTypeOffsets();
		if (offsets != null)
		{
			for (int i = 0; i < offsets.Length; i++)
			{
				hasExtended |= CharacterTables.IsExtendedBase(offsets[i]);
				size = Math.Max(size, CharacterTables.GetExtendedValue(offsets[i]));
			}
		}
		if (!hasExtended)
		{
			size = GetDefaultMacLength();
		}
		return size;
	}

	protected virtual IList<RootNode> GetCandidates()
	{
		return null;
	}

	/// <summary>
	/// A code passes only if it is allowed for the negotiated version, the key length and block
	/// size reach its minimums, and it fits the configured algorithm list.
	/// </summary>
	protected virtual bool IsCodeAcceptable(int code, int keyLength, int blockSize, IList<short> algorithms)
	{
		return BinaryHelper3.IsSuiteAllowed(code, Context2.GetNegotiatedVersion()) && keyLength >= KeyLengthHelper.GetMinimumSize(code) && blockSize >= BlockSizeHelper.GetMinimumSize(code) && BinaryHelper3.SupportsAlgorithms(code, algorithms);
	}

	protected virtual bool SupportsResumption()
	{
		return false;
	}

	public virtual bool AllowsFallback()
	{
		return false;
	}

	/// <summary>
	/// Records the code in Selected. An override may return false to refuse it, and SelectCode then
	/// tries the next candidate or throws.
	/// </summary>
	protected virtual bool SelectSlot(int code)
	{
		Selected = code;
		return true;
	}

	/// <summary>
	/// Returns the first offset in configured order whose extended value reaches size, which need
	/// not be the smallest such offset. When none qualifies, the size-based default applies only if
	/// no offset is an extended base; otherwise the result is -1.
	/// </summary>
	protected virtual int FindCodeAtLeast(int size)
	{
		bool hasExtended = false;
		int[] offsets = Context2.GetConfiguration().GetTypeOffsets();
		if (offsets != null)
		{
			for (int i = 0; i < offsets.Length; i++)
			{
				int code = offsets[i];
				hasExtended |= CharacterTables.IsExtendedBase(code);
				if (CharacterTables.GetExtendedValue(code) >= size)
				{
					return code;
				}
			}
		}
		if (!hasExtended)
		{
			return DefaultCodeFor(size);
		}
		return -1;
	}

	/// <summary>
	/// Maps a size to the first default code whose bound covers it: up to 2048 gives 256, up to
	/// 3072 gives 257, up to 4096 gives 258, up to 6144 gives 259, up to 8192 gives 260, and
	/// anything larger gives -1. For example, 3000 gives 257.
	/// </summary>
	protected virtual int DefaultCodeFor(int size)
	{
		if (size > 2048)
		{
			if (size > 3072)
			{
				if (size > 4096)
				{
					if (size > 6144)
					{
						if (size > 8192)
						{
							return -1;
						}
						return 260;
					}
					return 259;
				}
				return 258;
			}
			return 257;
		}
		return 256;
	}

	/// <summary>
	/// Unlike FindCodeAtLeast, the default applies only when no offsets are configured. A
	/// configured list with no large enough entry returns -1.
	/// </summary>
	protected virtual int FindKeyLengthAtLeast(int size)
	{
		int[] offsets = Context2.GetConfiguration().GetTypeOffsets();
		if (offsets == null)
		{
			return DefaultKeyLengthFor(size);
		}
		for (int i = 0; i < offsets.Length; i++)
		{
			int code = offsets[i];
			if (CharacterTables.GetBaseCode(code) >= size)
			{
				return code;
			}
		}
		return -1;
	}

	/// <summary>
	/// Up to 256 gives 23, up to 384 gives 24, up to 521 gives 25, and anything above gives -1; for
	/// example, 300 gives 24.
	/// </summary>
	protected virtual int DefaultKeyLengthFor(int size)
	{
		if (size > 256)
		{
			if (size > 384)
			{
				if (size > 521)
				{
					return -1;
				}
				return 25;
			}
			return 24;
		}
		return 23;
	}

	/// <summary>
	/// With no local list nothing is required, so null is returned. With a local list, the peer
	/// must share at least one item or this throws.
	/// </summary>
	protected virtual RootNode SelectChosenCandidate()
	{
		IList<RootNode> supported = GetCandidates();
		if (supported == null || supported.Count < 1)
		{
			return null;
		}
		RootNode match = FirstCommon(Candidates, supported);
		if (match == null)
		{
			throw new ShortCodeException(120);
		}
		return match;
	}

	/// <summary>
	/// Walks the local list, so the local order decides which common item wins, not the peer's
	/// order.
	/// </summary>
	protected virtual RootNode FirstCommon(IList<RootNode> offered, IList<RootNode> supported)
	{
		foreach (RootNode item in supported)
		{
			if (offered.Contains(item))
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// True makes the choice while parameters are read; false defers it to AddChosenCandidate.
	/// </summary>
	protected virtual bool ShouldSelectOnCandidates()
	{
		return true;
	}

	protected virtual bool IsReversedPreference()
	{
		return false;
	}

	protected virtual short[] GetShortList()
	{
		return null;
	}

	protected virtual byte[] GetExtraData()
	{
		return null;
	}

	public virtual void Initialize(HandshakeContext context)
	{
		Context2 = context;
		Entries2 = GetFallbackItems();
		Indexes = GetSettingsArray();
	}

	public override CellFill[] Entries()
	{
		return Entries2;
	}
	public override int[] Indices()
	{
		return Indexes;
	}

	/// <summary>
	/// Clears per-exchange fields after the base, and Selected becomes -1 to mean that no code is
	/// chosen. Context2, Entries2 and Indexes stay until the next Initialize.
	/// </summary>
	public override void Flush()
	{
		base.Flush();
		OfferedCodes = null;
		Parameters = null;
		AllowCompression = false;
		GroupId = 0;
		SupportsRenegotiation = false;
		HasSecondary = false;
		Extension = null;
		Selected = -1;
		Chosen = null;
		Candidates = null;
		Signatures = null;
		Extras = null;
		OutputParameters.Clear();
	}

	public virtual IPackageReader ReadPayload(byte[] data)
	{
		return null;
	}

	public virtual byte[] BuildBytes()
	{
		return null;
	}

	public virtual ProcessResult ProcessItems(IList<ValueBlock> blocks)
	{
		return null;
	}

	public virtual void ApplyPayload(IPackageReader reader)
	{
	}

	public virtual void ApplyEntry(CellFill entry)
	{
	}

	/// <summary>
	/// Compares the current version with the latest own entry of the same kind. A later own entry
	/// throws, and a current version that is neither datagram nor stream also throws.
	/// </summary>
	public virtual void ValidateEntries(bool enabled)
	{
		if (!enabled)
		{
			return;
		}
		CellFill[] entries = Entries();
		CellFill current = Context2.GetCurrentVersion();
		CellFill latest;
		if (current.IsDatagram())
		{
			latest = CellFill.LatestDatagram(entries);
		}
		else
		{
			if (!current.IsStream())
			{
				throw new ShortCodeException(80);
			}
			latest = CellFill.LatestStream(entries);
		}
		if (latest != null && latest.IsLaterThan(current))
		{
			throw new ShortCodeException(86);
		}
	}

	public virtual void SetOfferedCodes(int[] codes)
	{
		OfferedCodes = codes;
	}

	/// <summary>
	/// A null map only clears Parameters and leaves every other field as it was. GroupId is checked
	/// only when non-negative, so a negative value passes here and is later not echoed.
	/// </summary>
	public virtual void SetParameters(IDictionary<int, byte[]> values)
	{
		Parameters = values;
		if (values == null)
		{
			return;
		}
		Candidates = ExtensionHelper.ReadCandidates(values);
		if (ShouldSelectOnCandidates() && Candidates != null && Candidates.Count > 0)
		{
			Chosen = SelectChosenCandidate();
		}
		AllowCompression = ExtensionHelper.ReadCompressionFlag(values);
		SupportsRenegotiation = ExtensionHelper.ReadRenegotiationFlag(values);
		Signatures = ExtensionHelper.ReadSignatures(values);
		Extras = ExtensionHelper.ReadExtras(values);
		HasSecondary = ExtensionHelper.ReadSecondary(values) != null;
		Extension = ExtensionHelper.ReadExtension(values);
		GroupId = ExtensionHelper.ReadGroupId(values);
		if (GroupId >= 0 && !ValidationHelper.IsValidRounding(GroupId))
		{
			throw new ShortCodeException(47);
		}
	}

	/// <summary>
	/// Returns the first proposed version, in the context's order, that the own entries contain,
	/// and throws when there is none.
	/// </summary>
	public virtual CellFill FindMatchingEntry()
	{
		CellFill[] entries = Entries();
		foreach (CellFill version in Context2.GetProposedVersions())
		{
			if (CellFill.Contains(entries, version))
			{
				return version;
			}
		}
		throw new ShortCodeException(70);
	}

	public virtual int[] GetPreferredCodes()
	{
		return new int[]{ 29, 30, 23, 24, 256, 257, 258 };
	}

	/// <summary>
	/// Modern versions leave the choice to one helper call; a negative code or a refusal by
	/// SelectSlot leads straight to the throw, with no fallback loop. Older versions compute the
	/// limits once and take the first ordered candidate that is acceptable and accepted by
	/// SelectSlot.
	/// </summary>
	public virtual int SelectCode()
	{
		int code;
		CellBorder configuration = Context2.GetConfiguration();
		CellFill version = configuration.GetDirectory();
		if (BinaryHelper3.IsModernVersion(version))
		{
			code = BinaryHelper3.SelectForVersion(version, OfferedCodes, Indices(), SupportsResumption());
			if (code >= 0 && SelectSlot(code))
			{
				return code;
			}
		}
		else
		{
			IList<short> algorithms = BinaryHelper3.ToShortList(configuration.GetExportedTypes());
			int keyLength = GetMaxKeyLength();
			int blockSize = GetMaxBlockSize();
			foreach (int candidate in BinaryHelper3.OrderCandidates(OfferedCodes, Indices(), SupportsResumption()))
			{
				if (IsCodeAcceptable(candidate, keyLength, blockSize, algorithms) && SelectSlot(candidate))
				{
					return candidate;
				}
			}
		}
		throw new ShortCodeException(40, GetDisplayName());
	}

	public virtual IDictionary<int, byte[]> BuildOutputParameters()
	{
		int index;
		bool legacy = BinaryHelper3.IsLegacy(Context2);
		if (legacy)
		{
			if (Extension != null && IsSupported())
			{
			}
		}
		else
		{
			// Each entry here needs both a peer flag read in SetParameters and a local hook that
			// opts in; some also depend on the Selected code.
			if (AllowCompression && SupportsPadding() && BinaryHelper3.UsesBlockMode(Selected))
			{
				ExtensionHelper.AddFlags(OutputParameters);
			}
			if (SupportsRenegotiation && UsesEncryptThenMac())
			{
				ExtensionHelper.AddRenegotiationFlag(OutputParameters);
			}
			if (HasSecondary && KeyLengthHelper.RequiresPointFormat(Selected))
			{
				ExtensionHelper.AddFlags(OutputParameters, new short[1]);
			}
			// The else makes these two entries exclusive, with entry 17 winning when both could
			// apply.
			if (Signatures != null && RequiresSignature())
			{
				ExtensionHelper.AddEntry(OutputParameters, 17);
			}
			else if (Extension != null && IsSupported())
			{
				ExtensionHelper.AddEntry(OutputParameters, 5);
			}
			if (Extras != null && UsesExtendedMaster())
			{
				ExtensionHelper.AddExtras(OutputParameters);
			}
		}
		if (GroupId >= 0 && ValidationHelper.IsValidRounding(GroupId))
		{
			ExtensionHelper.AddGroupId(OutputParameters, GroupId);
		}
		// When the peer sent a list, the signer's algorithm code must be in it. In 1 == code &
		// legacy the == is evaluated first, followed by a bool AND that does not short-circuit, so
		// code 1 is refused only for legacy.
		short[] offered = ExtensionHelper.ReadShortCodes(Parameters);
		if (offered != null)
		{
			ISourceAdapter signer = CreateSigner();
			if (signer != null)
			{
				short code = signer.GetAlgorithm().GetCode();
				if (1 == code & legacy)
				{
					throw new ShortCodeException(80, "Cannot serialize font type for mso office.");
				}
				if (!ArrayCopier.Contains(offered, code))
				{
					throw new ShortCodeException(43);
				}
				ExtensionHelper.AddShortCode(OutputParameters, code);
			}
		}
		short[] preferences = ExtensionHelper.ReadPreferenceList(Parameters);
		if (preferences != null)
		{
			short[] own = GetShortList();
			if (own != null)
			{
				short[] ordered;
				short[] allowed;
				// The reversed flag decides whose order wins; normally the peer's list is walked
				// and checked against the own list. For example, peer {3, 1} and own {1, 2, 3}
				// give 3, and in legacy, peer {1, 3} and own {1, 3} skip 1 and give 3.
				if (IsReversedPreference())
				{
					ordered = own;
					allowed = preferences;
				}
				else
				{
					ordered = preferences;
					allowed = own;
				}
				short match = -1;
				for (index = 0; index < ordered.Length; index++)
				{
					short candidate = ordered[index];
					if (1 == candidate & legacy)
					{
						continue;
					}
					if (ArrayCopier.Contains(allowed, candidate))
					{
						match = candidate;
						break;
					}
				}
				if (match == -1)
				{
					throw new ShortCodeException(43);
				}
				ExtensionHelper.AddEntry(OutputParameters, match);
			}
		}
		return OutputParameters;
	}

	/// <summary>
	/// When Chosen is null, any entry with key 16 is removed from values. The extra data goes into
	/// OutputParameters, not values.
	/// </summary>
	public virtual void AddChosenCandidate(IDictionary<int, byte[]> values)
	{
		if (!ShouldSelectOnCandidates() && Candidates != null && Candidates.Count > 0)
		{
			Chosen = SelectChosenCandidate();
		}
		if (Chosen == null)
		{
			values.Remove(16);
		}
		else
		{
			ExtensionHelper.AddEntry(values, Chosen);
		}
		if (CellFill.Threshold.IsEqualOrEarlier(Context2.GetNegotiatedVersion()) && Parameters != null && Parameters.ContainsKey(54))
		{
			byte[] extra = GetExtraData();
			if (extra != null)
			{
				ExtensionHelper.AddEntry(OutputParameters, extra);
			}
		}
	}

	public virtual IList<CipherChunk> GetExtensionList()
	{
		return null;
	}

	public virtual TypedValue2 GetKeyInfo()
	{
		return null;
	}

	public virtual SectionTable GetCredentials()
	{
		return null;
	}

	public virtual IHashProvider GetSessionInfo()
	{
		return null;
	}

	public virtual KeyMaterial2 GetKeyShare()
	{
		return null;
	}

	/// <summary>
	/// Both block builders read Selected, so SelectCode must run first; a -1 from the search is
	/// passed on unchanged.
	/// </summary>
	public virtual ObjectReference CreateKeyBlock()
	{
		int size = BlockSizeHelper.GetMinimumSize(Selected);
		int code = FindCodeAtLeast(size);
		return BlockSizeHelper.CreateBlock(Context2, code);
	}

	public virtual IdBox CreateSigningBlock()
	{
		int size = KeyLengthHelper.GetMinimumSize(Selected);
		int code = FindKeyLengthAtLeast(size);
		return KeyLengthHelper.CreateBlock(Context2, code);
	}

	/// <summary>
	/// Any non-null list throws, even an empty one.
	/// </summary>
	public virtual void ProcessItems(IList<CipherChunk> chunks)
	{
		if (chunks != null)
		{
			throw new ShortCodeException(10);
		}
	}

	public virtual void RejectSession(EncryptionOptions options)
	{
		throw new ShortCodeException(80);
	}

	public virtual TimedValue GetZeroTime()
	{
		return new TimedValue(0L, BinaryHelper3.Empty);
	}
}
