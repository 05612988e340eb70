/// <summary>
/// Holds one node's state: a list of BoundedItem groups, two optional entries (RootEntry and
/// MarkedEntry), a text, a numeric index and weight, and three flags. Reads and writes come by
/// integer member id through the MemberAccessor overrides below, which fall back to the base class
/// for any id not handled here.
/// </summary>
internal sealed class NodeState2 : MemberAccessor, IValueWriter {
	public ElementList3<object> Items = null;
	public cfa RootEntry = null;
	public brs MarkedEntry = null;
	public string Text = null;
	public int Index = -1;
	public double Weight = -1;
	public bool FirstFlag;
	public bool SecondFlag;
	public bool ThirdFlag;

	public NodeState2() {
		// All field defaults live in Initialize, so a new instance starts with an empty Items list
		// rather than null.
		Initialize(this);
	}

	/// <summary>
	/// Each call replaces Items with a new empty list, so items held by the old list are dropped
	/// from this node. Text is set to the same table string that WriteDouble restores.
	/// </summary>
	protected static void Initialize(NodeState2 state) {
		state.Items = new ElementList3<object>();
		state.RootEntry = null;
		state.MarkedEntry = null;
		state.Index = -1;
		state.Text = StringTable5.Lookup(-844163111);
		state.Weight = -1d;
		state.FirstFlag = false;
		state.SecondFlag = false;
	}

	/// <summary>
	/// Appends this class's ten names before the base class adds its own, so derived names come
	/// first in the list.
	/// </summary>
	public override void ListProperties(ElementList3<string> names) {
		names.Add(StringTable5.Lookup(-843740768));
		names.Add(StringTable5.Lookup(-843740601));
		names.Add(StringTable5.Lookup(-843740581));
		names.Add(StringTable5.Lookup(-843740568));
		names.Add(StringTable5.Lookup(-843740670));
		names.Add(StringTable5.Lookup(-843740647));
		names.Add(StringTable5.Lookup(-844196723));
		names.Add(StringTable5.Lookup(-844388811));
		names.Add(StringTable5.Lookup(-844389075));
		names.Add(StringTable5.Lookup(-843740618));
		base.ListProperties(names);
	}

	/// <summary>
	/// Dispatch is by id alone and the name is not read here. Data ids return the field value.
	/// Method ids return a PropertyAccessor bound to this object that carries the same id
	/// InvokeMethod switches on. Id 846118613 evaluates HasBothFlags at once, while 946633004
	/// returns an accessor for it.
	/// </summary>
	public override object GetField(string name, int id, bool instanceMethod, bool genericContext, bool memberCasingMatters) {
		switch (id) {
		case 1776602250: return Items;
		case 1540199681: return Weight;
		case 337445660: return new PropertyAccessor(this, StringTable5.Lookup(-843739575), 337445660);
		case 433296712: return new PropertyAccessor(this, StringTable5.Lookup(-843740686), 433296712);
		case 207609411: return new PropertyAccessor(this, StringTable5.Lookup(-843740881), 207609411);
		case 1651740638: return new PropertyAccessor(this, StringTable5.Lookup(-843740879), 1651740638);
		case 1773422704: return new PropertyAccessor(this, StringTable5.Lookup(-843740900), 1773422704);
		case 988288823: return new PropertyAccessor(this, StringTable5.Lookup(-843740721), 988288823);
		case 1717616342: return Index;
		case 1126467494: return Text;
		case 1239624509: return new PropertyAccessor(this, StringTable5.Lookup(-843740916), 1239624509);
		case 4000953: return MarkedEntry;
		case 1356342372: return new PropertyAccessor(this, StringTable5.Lookup(-843740701), 1356342372);
		case 1615703417: return SecondFlag;
		case 2088424637: return FirstFlag;
		case 2048378069: return new PropertyAccessor(this, StringTable5.Lookup(-843740812), 2048378069);
		case 1978760336: return ThirdFlag;
		case 946633004: return new PropertyAccessor(this, StringTable5.Lookup(-843740800), 946633004);
		case 846118613: return HasBothFlags();
		case 1277544538: return RootEntry;
		default: return base.GetField(name, id, instanceMethod, genericContext, memberCasingMatters);
		}
	}

	/// <summary>
	/// Each branch returns the incoming value, not the converted one. A value of the wrong type for
	/// Items, MarkedEntry or RootEntry makes the cast throw InvalidCastException.
	/// </summary>
	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool memberCasingMatters) {
		switch (id) {
		case 1776602250: Items = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value); return value;
		case 1540199681: Weight = (double) ValueConverter2.cpzk(value); return value;
		case 1717616342: Index = ValueConverter2.cpzl(value); return value;
		case 1126467494: Text = ValueConverter2.cpzx(value); return value;
		case 4000953: MarkedEntry = (brs) value; return value;
		case 1615703417: SecondFlag = ValueConverter2.cqac(value); return value;
		case 2088424637: FirstFlag = ValueConverter2.cqac(value); return value;
		case 1978760336: ThirdFlag = ValueConverter2.cqac(value); return value;
		case 1277544538: RootEntry = (cfa) value; return value;
		default: return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, memberCasingMatters);
		}
	}

	/// <summary>
	/// Numeric path for the two number fields only. Index is widened from int to double.
	/// </summary>
	public override double GetNumberField(string name, int id, bool unused, bool genericContext) {
		switch (id) {
		case 1540199681: return Weight;
		case 1717616342: return Index;
		default: return base.GetNumberField(name, id, unused, genericContext);
		}
	}

	/// <summary>
	/// The cast to int truncates toward zero, so 3.7 stores 3 and -1.5 stores -1. The caller still
	/// gets the original double back.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool memberCasingMatters) {
		switch (id) {
		case 1540199681: Weight = (double) (value); return value;
		case 1717616342: Index = (int) (value); return value;
		default: return base.SetNumberField(name, id, value, memberCasingMatters);
		}
	}

	/// <summary>
	/// Each argument is read by position, so a call needs at least as many entries in args as the
	/// target method takes. Methods with no return value break out of the switch and yield null.
	/// </summary>
	public override object InvokeMethod(string name, int id, object[] args) {
		switch (id) {
		case 337445660: return Describe();
		case 207609411: return HasChanges();
		case 988288823: return GetWeight();
		case 433296712: WriteString(ValueConverter2.cpzx(args[0])); break;
		case 946633004: return HasBothFlags();
		case 2048378069: return GetLastItem();
		case 1239624509: WriteDouble(ValueConverter2.cpzl(args[0]), (double) ValueConverter2.cpzk(args[1])); break;
		case 1773422704: return ContentEquals((NodeState2) args[0]);
		case 1651740638: WriteInt(ValueConverter2.cpzl(args[0])); break;
		case 1356342372: return Self();
		default: return base.InvokeMethod(name, id, args);
		}
		return null;
	}

	/// <summary>
	/// Only the first item chain is inspected. The result is true as soon as Items, the first
	/// item's bvfo, or that item's first AnchorGroup's ggso has no elements. The checks must run in
	/// this order because each later one indexes element 0 of the level before it.
	/// </summary>
	public bool HasChanges() {
		if (Items.eviz == 0) {
			return true;
		}
		if (((BoundedItem) Items[0]).bvfo.eviz == 0) {
			return true;
		}
		if (((AnchorGroup) ((BoundedItem) Items[0]).bvfo[0]).ggso.eviz == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares three nested levels by count and then pairwise, and returns at the first
	/// difference. A count mismatch returns false without touching Weight.
	/// </summary>
	public bool ContentEquals(NodeState2 other) {
		if (Items.eviz != other.Items.eviz) {
			return false;
		}
		for (int i = 0; i < Items.eviz; i++) {
			BoundedItem group = (BoundedItem) Items[i];
			BoundedItem otherGroup = (BoundedItem) other.Items[i];
			if (group.bvfo.eviz != otherGroup.bvfo.eviz) {
				return false;
			}
			for (int j = 0; j < group.bvfo.eviz; j++) {
				AnchorGroup anchors = (AnchorGroup) group.bvfo[j];
				AnchorGroup otherAnchors = (AnchorGroup) otherGroup.bvfo[j];
				if (anchors.ggso.eviz != otherAnchors.ggso.eviz) {
					return false;
				}
				for (int k = 0; k < anchors.ggso.eviz; k++) {
					Anchor anchor = (Anchor) anchors.ggso[k];
					Anchor otherAnchor = (Anchor) otherAnchors.ggso[k];
					// Anchors match only when both btrj and btrk are equal.
					if (anchor.btrj != otherAnchor.btrj || anchor.btrk != otherAnchor.btrk) {
						// Side effect on a mismatch: Weight rises to this node's anchor btrk if
						// that is larger. For example, Weight -1 and btrk 2.5 give 2.5, while
						// Weight 4 stays 4.
						Weight = System.Math.Max((double) Weight, (double) anchor.btrk);
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Replaces any previous MarkedEntry with a new one that stores idx and passes pageIndex to
	/// arvq.auhz.
	/// </summary>
	public void WriteDouble(int pageIndex, double idx) {
		MarkedEntry = new brs();
		MarkedEntry.arvr = idx;
		MarkedEntry.arvq.auhz.__n84f2d8882302591e3d8ec6f5(pageIndex);
		// Text goes back to the value Initialize assigns, so text set earlier by WriteString is
		// lost.
		Text = StringTable5.Lookup(-844163111);
	}

	public NodeState2 Self() {
		return this;
	}

	/// <summary>
	/// Replaces RootEntry. A previous entry is no longer referenced by this node.
	/// </summary>
	public void WriteInt(int pageIndex) {
		RootEntry = new cfa();
		RootEntry.auhz.__n84f2d8882302591e3d8ec6f5(pageIndex);
	}

	public BoundedItem GetLastItem() {
		// Needs at least one item, because an empty list gives index -1.
		return (BoundedItem) Items[Items.eviz - 1];
	}

	/// <summary>
	/// Builds the text in a fixed order: a prefix with Text, then the RootEntry part if present,
	/// then the MarkedEntry part if present, then each item's own text in list order, then a
	/// closing string.
	/// </summary>
	public string Describe() {
		string str = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843741060), Text), StringTable5.Lookup(-844706570));
		if (RootEntry != null) {
			string part = ValueConverter2.cqab(StringTable5.Lookup(-843741166), StringTable5.Lookup(-843741137));
			part = ValueConverter2.cqab(part, RootEntry.auhz.__n92fbbe24f3cac05c50f0b331());
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843739694));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843740977));
			str = ValueConverter2.cqab(str, part);
		}
		if (MarkedEntry != null) {
			// arvr is floored before the cast to int, so 4.9 prints 4 and -0.5 prints -1.
			string part = ValueConverter2.cqab(StringTable5.Lookup(-843740965), ValueConverter2.cpzx((object) (int) System.Math.Floor((double) MarkedEntry.arvr)));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-844706570));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843741054));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843741026));
			part = ValueConverter2.cqab(part, MarkedEntry.arvq.auhz.__n92fbbe24f3cac05c50f0b331());
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843739694));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843740995));
			part = ValueConverter2.cqab(part, StringTable5.Lookup(-843740856));
			str = ValueConverter2.cqab(str, part);
		}
		ElementList3<object> items = Items;
		int i = 0;
		while (i < items.eviz) {
			BoundedItem content = ((BoundedItem) items[i]);
			i = i + 1;
			str = ValueConverter2.cqab(str, content.__n2aef16b80191e4ff62805251());
		}
		return ValueConverter2.cqab(str, StringTable5.Lookup(-843740826));
	}

	/// <summary>
	/// True only when both FirstFlag and SecondFlag are set. ThirdFlag plays no part.
	/// </summary>
	public bool HasBothFlags() {
		if (FirstFlag) {
			return SecondFlag;
		}
		return false;
	}

	public double GetWeight() {
		return Weight;
	}

	public void WriteString(string text) {
		Text = text;
	}
}
/// <summary>
/// Orders two values by three keys read through cpzd. The first two keys sort ascending and the
/// third sorts descending. The result is -1, 1, or 0 on a full tie.
/// </summary>
internal sealed class ValueComparer : ComparerBase {
	public static ValueComparer Instance;
	public override double Compare(double lx, object lobj, double rx, object robj) {
		// When the object slot holds the cpzb marker, the numeric argument is boxed and used as
		// the value instead.
		object right = robj == ValueConverter2.cpzb ? (object) rx : robj;
		object left = lobj == ValueConverter2.cpzb ? (object) lx : lobj;
		if (ValueConverter2.cpzd(left, StringTable5.Lookup(-844174610), 847852583, true) < ValueConverter2.cpzd(right, StringTable5.Lookup(-844174610), 847852583, true)) {
			return -1.0;
		}
		if (ValueConverter2.cpzd(left, StringTable5.Lookup(-844174610), 847852583, true) > ValueConverter2.cpzd(right, StringTable5.Lookup(-844174610), 847852583, true)) {
			return 1.0;
		}
		if (ValueConverter2.cpzd(left, StringTable5.Lookup(-844186389), 4202101, true) < ValueConverter2.cpzd(right, StringTable5.Lookup(-844186389), 4202101, true)) {
			return -1.0;
		}
		if (ValueConverter2.cpzd(left, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.cpzd(right, StringTable5.Lookup(-844186389), 4202101, true)) {
			return 1.0;
		}
		// Both sides are truncated to int before the comparison, so third keys 2.9 and 2.1 count
		// as equal and the result falls through to 0.
		if ((int) ValueConverter2.cpzd(left, StringTable5.Lookup(-844751518), 1041537810, true) > (int) ValueConverter2.cpzd(right, StringTable5.Lookup(-844751518), 1041537810, true)) {
			return -1.0;
		}
		if ((int) ValueConverter2.cpzd(left, StringTable5.Lookup(-844751518), 1041537810, true) < (int) ValueConverter2.cpzd(right, StringTable5.Lookup(-844751518), 1041537810, true)) {
			return 1.0;
		}
		return 0.0;
	}
}
internal static class PathUtil {
	public static string TrimLeadingSlash(Hyperlink2 file) {
		string name = file.Pathname;
		// Pathname must be non-empty, because indexing an empty string throws
		// IndexOutOfRangeException. The leading '/' is removed only when mtg.dfnb() returns 0, and
		// otherwise the name comes back unchanged.
		if (name[0] != '/' || (int) mtg.dfnb() != 0) {
			return name;
		}
		return name.Substring(1);
	}
}
[System.Serializable]
internal sealed class VisitableNode3 : ItemBase3 {
	[System.Diagnostics.DebuggerStepThrough]
	public override void Process(IVisitor8 interpreter) {
		interpreter.Visit(this);
	}
}
internal struct ContextProcessor : IElementRewriter {
	public void Configure(IServiceCollection action) {
		// Forwards the whole service collection to RegisterServices and adds nothing of its own.
		ServiceRegistrationExtensions.RegisterServices(action);
	}
}
internal struct SixValueRecord {
	public ushort Value1;
	public ushort Value2;
	public ushort Value3;
	public ushort Value4;
	public ushort Value5;
	public ushort Value6;

	public override string ToString() {
		// Each value is formatted by its own table format string, appended in order Value1 to
		// Value6 with no separator added here.
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.AppendFormat(StringTable5.Lookup(-845053003), Value1);
		builder.AppendFormat(StringTable5.Lookup(-845050812), Value2);
		builder.AppendFormat(StringTable5.Lookup(-845050798), Value3);
		builder.AppendFormat(StringTable5.Lookup(-845050782), Value4);
		builder.AppendFormat(StringTable5.Lookup(-845050768), Value5);
		builder.AppendFormat(StringTable5.Lookup(-845050868), Value6);
		return builder.ToString();
	}
}
internal static class SecurityHandlerFactory {
	/// <summary>
	/// Builds settings for a caller-supplied handler with the algorithm fixed to Custom.
	/// CreateProvider chooses EncryptDictionaryBuilder whenever aknm() is non-null and otherwise
	/// rejects Custom.
	/// </summary>
	internal static IEncryptionProvider CreateSecurityHandler(INodeContainer doc, byte[] fileKey, DraneZo.Security.ICustomSecurityHandler handler) {
		// doc is checked before any settings exist. fileKey and handler are passed on without
		// checks here.
		if (doc == null) {
			throw new System.ArgumentNullException(StringTable5.Lookup(-844350107));
		}
		EncryptionSettings settings = new EncryptionSettings();
		settings.akmp(doc);
		settings.aknd(fileKey);
		settings.akmz(DraneZo.CryptoAlgorithm.Custom);
		settings.aknn(handler);
		return CreateProvider(settings);
	}
	/// <summary>
	/// Overload for the built-in algorithms. It records whether metadata is encrypted through aknb,
	/// and no handler is set.
	/// </summary>
	internal static IEncryptionProvider CreateSecurityHandler(INodeContainer doc, byte[] fileKey, DraneZo.CryptoAlgorithm algorithm, bool encryptMetadata) {
		if (doc == null) {
			throw new System.ArgumentNullException(StringTable5.Lookup(-844350102));
		}
		EncryptionSettings settings = new EncryptionSettings();
		settings.akmp(doc);
		settings.aknd(fileKey);
		settings.akmz(algorithm);
		settings.aknb(encryptMetadata);
		return CreateProvider(settings);
	}

	/// <summary>
	/// aknm() is tested before the algorithm, so a non-null value picks EncryptDictionaryBuilder
	/// whatever the algorithm is. Without it, Custom or the value -1 throws NotSupportedException.
	/// Any other algorithm goes through ResolveVersion, and each version from 2 to 6 maps to its
	/// own provider type.
	/// </summary>
	private static IEncryptionProvider CreateProvider(EncryptionSettings options) {
		IEncryptionProvider provider = null;
		if (options.aknm() != null) {
			provider = new EncryptDictionaryBuilder(options);
		} else if (options.akmy() == DraneZo.CryptoAlgorithm.Custom || options.akmy() == (DraneZo.CryptoAlgorithm) (-1)) {
			throw new System.NotSupportedException(StringTable5.Lookup(-844350001));
		} else {
			int version = ResolveVersion(options);
			switch (version) {
			case 2: provider = new bkd(options); break;
			case 3: provider = new KeyDeriver(options); break;
			case 4: provider = new DefaultOcspOptions(options); break;
			case 5: provider = new HandshakeBuilder(options); break;
			case 6: provider = new cdp(options); break;
			default: throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844350081), version));
			}
		}
		return provider;
	}
	/// <summary>
	/// This first writes a mapped value into the settings through aknf, using evmb for RC4x40 and
	/// evlz for every other algorithm. That call changes options before a version is chosen.
	/// </summary>
	private static int ResolveVersion(EncryptionSettings options) {
		if (options.akmy() == DraneZo.CryptoAlgorithm.RC4x40) {
			options.aknf(CryptoAlgorithmMapper.evmb((int) options.akmw()));
		} else {
			options.aknf(CryptoAlgorithmMapper.evlz((int) options.akmw()));
		}
		// Any algorithm the switch does not list keeps version 2.
		int version = 2;
		switch (options.akmy()) {
		case DraneZo.CryptoAlgorithm.RC4x40:
			version = 2;
			PermissionFlags permissions = new PermissionFlags(options.akne());
			// The version rises to 3 when both print permissions are missing, when both extract
			// permissions are missing, or when any one of FillForm,
			// ExtractContentWithDisabilities, AssembleDocument or PrintingQuality is missing. With
			// all permissions granted it stays 2, and a missing AssembleDocument alone gives 3.
			if (!permissions.HasPermission(DraneZo.PdfPermission.PrintDocument) && !permissions.HasPermission(DraneZo.PdfPermission.PrintingQuality)
				|| (!permissions.HasPermission(DraneZo.PdfPermission.ExtractContent) && !permissions.HasPermission(DraneZo.PdfPermission.ExtractContentWithDisabilities)
				|| (!permissions.HasPermission(DraneZo.PdfPermission.FillForm) || !permissions.HasPermission(DraneZo.PdfPermission.ExtractContentWithDisabilities) || !permissions.HasPermission(DraneZo.PdfPermission.AssembleDocument) || !permissions.HasPermission(DraneZo.PdfPermission.PrintingQuality)))) {
				version = 3;
			}
			break;
		case DraneZo.CryptoAlgorithm.RC4x128:
			version = 3;
			break;
		case DraneZo.CryptoAlgorithm.AESx128:
			version = 4;
			break;
		case DraneZo.CryptoAlgorithm.AESx256:
			// For AES-256, akna() picks 6 when true and 5 when false.
			version = (options.akna()) ? (6) : (5);
			break;
		default:
			break;
		}
		return version;
	}
}
[Scriptable]
[pis]
[DomName("Window")]
internal sealed class WindowObject : ScriptWindow, IComputedStyleProvider, IDocumentView2 {
	/// <summary>
	/// Both overloads resolve the element's ITagScope through AttributeAccessor.cudz and ask it for
	/// the style. The second overload passes paramPrefix through unchanged.
	/// </summary>
	public ICssStyleDeclaration __n284e8decb7265d19e9efcd8f(Element6 context) {
		return AttributeAccessor.cudz(context).__n284e8decb7265d19e9efcd8f();
	}
	public ICssStyleDeclaration __n284e8decb7265d19e9efcd8f(Element6 context, string paramPrefix) {
		ITagScope scope = AttributeAccessor.cudz(context);
		return scope.__n284e8decb7265d19e9efcd8f(paramPrefix);
	}
	IDefaultViewHost IDocumentView2.GlobalProxy {
		get {
			// The window object serves as its own global proxy.
			return this;
		}
	}
}
internal sealed class RunFactory : IResourceLoader {
	private readonly ItemCursor cursor;
	private ElementKind6 kind;
	private string features;
	public RunFactory(ItemCursor cursor, string features, ElementKind6 kind) {
		this.cursor = cursor;
		this.features = features;
		this.kind = kind;
	}

	/// <summary>
	/// Normalizes the script against the cursor's context. It then builds one zmv for each element
	/// of fdxf(), pairing it with the fdxd() value at the same index. Both arrays must therefore be
	/// at least as long as fdxf().
	/// </summary>
	public sbe LoadResource(string script, ScanCursor state) {
		tqe.tqp normalized = new tqe().fdub(script, cursor.GetContext());
		System.Collections.Generic.List<zmv> gi_list = new System.Collections.Generic.List<zmv>();
		for (int i = 0; i < normalized.fdxf().Length; i++) {
			zmv gi = new zmv(cursor.GetContext().__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34(normalized.fdxf()[i]), (ulong) normalized.fdxd()[i]);
			// Each zmv records its position in the normalized sequence.
			gi.goli = i;
			gi_list.Add(gi);
		}
		// The new state keeps foug and foui from the incoming state but takes the normalized
		// length as its count.
		ScanCursor new_state = new ScanCursor(state.foug, normalized.fdxf().Length, state.foui);
		// This loader is passed along, so the result can call TryLoad back later.
		return new sbe(gi_list, state, normalized.fdxf(), new_state, features, kind, (IResourceLoader) this);
	}

	public bool TryLoad(int i, string tableOrLang, OpenTypeTableKind tableType) {
		// only apply to GSUB
		if (tableType != OpenTypeTableKind.GSUB) {
			return true;
		} else {
			// String equality here compares values, not references.
			if (tableOrLang == StringTable5.Lookup(-844787890)) {
				// (~x & 4) == 0 holds exactly when bit value 4 is set in goln(). For example,
				// goln() of 5 gives false and goln() of 3 gives true.
				if ((~cursor.GetCurrentItem()[i].goln() & (ulong) 4) == 0) {
					return false;
				}
			}
		}
		return true;
	}
}
/// <summary>
/// Stores lists of items per integer key. The required order is SetKey, then BeginEntry, then any
/// number of AddItem calls, then CommitEntry. The dictionary is created lazily on the first commit.
/// pendingKey uses -1 to mean none and is not read by the other members.
/// </summary>
internal sealed class KeyedCache {
	private System.Collections.Generic.IDictionary<int, KeyedCache.CacheEntry> entries = null;
	private KeyedCache.CacheEntry current = null;
	private int key = 0;
	private int pendingKey = -1;
	internal int GetKey() {
		return key;
	}
	internal void SetKey(int value) {
		key = value;
	}
	internal int GetPendingKey() {
		return pendingKey;
	}
	internal void SetPendingKey(int value) {
		pendingKey = value;
	}
	internal void ClearPendingKey() {
		pendingKey = -1;
	}
	internal void BeginEntry() {
		// The entry records the key in force now, but CommitEntry files it under the key in force
		// at commit time. Changing the key in between stores it under the new key.
		current = new KeyedCache.CacheEntry(GetKey());
	}
	/// <summary>
	/// Saves a content of the data context element by its id.
	/// </summary>
	internal void CommitEntry() {
		if (entries == null) {
			entries = new System.Collections.Generic.Dictionary<int, KeyedCache.CacheEntry>();
		}

		if (entries.ContainsKey(GetKey())) {
			// An existing entry for the key is replaced along with all its items.
			entries[GetKey()] = current;
		} else {
			entries.Add(GetKey(), current);
		}

		// Clearing current means AddItem needs a fresh BeginEntry, since calling it while current
		// is null throws NullReferenceException.
		current = null;
	}
	/// <summary>
	/// Adds an object to the list in the current context element.
	/// </summary>
	/// <param name="o">Object to add.</param>
	internal void AddItem(inr o) {
		current.AddItem(o);
	}
	/// <summary>
	/// Returns a list of objects that eis stored in the element with provided id.
	/// </summary>
	/// <param name="id">Id of the element.</param>
	internal System.Collections.Generic.IList<inr> GetItems(int id) {
		// Returns null for an unknown id or before any commit. Otherwise it returns the entry's
		// own list, not a copy.
		if (entries != null && entries.ContainsKey(id)) {
			return entries[id].GetItems();
		} else {
			return null;
		}
	}
	/// <summary>
	/// Removes every element from context.
	/// </summary>
	internal void Clear() {
		// When nothing was ever committed, current is left as it is, so an entry in progress
		// survives.
		if (entries == null) {
			return;
		}

		entries.Clear();
		current = null;
	}
	internal void RemoveActiveEntries() {
		if (entries == null) {
			return;
		}

		// Keys are gathered first because removing from a Dictionary while enumerating its Keys
		// throws InvalidOperationException.
		System.Collections.Generic.ICollection<int> keys = entries.Keys;
		System.Collections.Generic.IList<int> removedKeys = new System.Collections.Generic.List<int>(entries.Count);
		foreach (int entryKey in keys) {
			KeyedCache.CacheEntry item = entries[entryKey];
			// Entries start active, so only those switched off through SetEntryActive survive this
			// pass.
			if (item.IsActive()) {
				removedKeys.Add(entryKey);
			}
		}

		foreach (int rk in removedKeys) {
			entries.Remove(rk);
		}

		// The entry in progress is dropped by the same rule.
		if (current != null && current.IsActive()) {
			current = null;
		}
	}
	/// <summary>
	/// Removes the element with a specified id from context.
	/// </summary>
	/// <param name="id">Id of element to remove.</param>
	internal void Remove(int id) {
		if (entries != null && entries.ContainsKey(id)) {
			entries.Remove(id);
		}

		// Matching the current key also discards an uncommitted entry in progress.
		if (key == id) {
			current = null;
		}
	}
	/// <param name="id">Id of item.</param>
	internal void SetEntryActive(int id, bool isOnlyEmpty) {
		if (entries != null && entries.ContainsKey(id)) {
			entries[id].SetActive(isOnlyEmpty);
		} else if (key == id) {
			current.SetActive(false);
		}
	}
	private sealed class CacheEntry {
		private int key;
		private System.Collections.Generic.IList<inr> items;
		/// <summary>
		/// A new entry counts as active until SetActive changes it.
		/// </summary>
		private bool active = true;
		internal CacheEntry(int id) {
			SetKey(id);
			items = new System.Collections.Generic.List<inr>();
		}
		internal int GetKey() {
			return key;
		}
		internal void SetKey(int value) {
			key = value;
		}
		internal System.Collections.Generic.IList<inr> GetItems() {
			return items;
		}
		internal void AddItem(inr o) {
			items.Add(o);
		}
		internal bool IsActive() {
			return active;
		}
		internal void SetActive(bool value) {
			active = value;
		}
	}
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGImageElement")]
[Priority((PriorityLevel) 3)]
internal sealed class SvgImageElement : SvgGraphicsElement, abth {
	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedLength object representing the x attribute of the given element. </summary></summary>
	[DomName("x")]
	public LengthValue4 X {
		get {
			// Each attribute wrapper is created on first access and cached, so later reads reuse
			// the same wrapper instance.
			if (x == null) {
				x = new AnimatedLength2((SvgElement) this, StringTable5.Lookup(-844726322), (ResourceDictionary) 1);
			}

			return x.__n239081240f4a52041fe794af();
		}
	}
	private AnimatedLength2 x = null;

	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedLength object representing the y attribute of the given element. </summary></summary>
	[DomName("y")]
	public LengthValue4 Y {
		get {
			if (y == null) {
				y = new AnimatedLength2((SvgElement) this, StringTable5.Lookup(-844726311), (ResourceDictionary) 1);
			}

			return y.__n239081240f4a52041fe794af();
		}
	}
	private AnimatedLength2 y = null;

	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedLength object representing the width attribute of the given element. </summary></summary>
	[DomName("width")]
	public LengthValue4 Width {
		get {
			if (width == null) {
				width = new AnimatedLength2((SvgElement) this, StringTable5.Lookup(-844738425), (ResourceDictionary) 1);
			}

			return width.__n239081240f4a52041fe794af();
		}
	}
	private AnimatedLength2 width = null;

	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedLength object representing the height attribute of the given element. </summary></summary>
	[DomName("height")]
	public LengthValue4 Height {
		get {
			if (height == null) {
				height = new AnimatedLength2((SvgElement) this, StringTable5.Lookup(-844736841), (ResourceDictionary) 1);
			}

			return height.__n239081240f4a52041fe794af();
		}
	}
	private AnimatedLength2 height = null;

	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedPreserveAspectRatio object representing the preserveAspectRatio attribute of the given element. </summary></summary>
	[DomName("preserveAspectRatio")]
	public AspectRatio PreserveAspectRatio {
		get {
			if (preserveAspectRatio == null) {
				preserveAspectRatio = new AspectRatioAttribute(this);
			}

			return preserveAspectRatio.__n239081240f4a52041fe794af();
		}
	}
	private AspectRatioAttribute preserveAspectRatio = null;

	/// <summary>
	/// <summary xmlns="">
	/// A corresponding SVGAnimatedString object representing the href attribute of given element. </summary></summary>
	public AnimatedString Href {
		get {
			if (href == null) {
				// href is built with string.Empty as its initial value and a second table string
				// as an extra argument.
				href = new AttributeValue3((SvgElement) this, StringTable5.Lookup(-844710528), string.Empty, StringTable5.Lookup(-844916108));
			}

			return href.__n239081240f4a52041fe794af();
		}
	}
	private AttributeValue3 href = null;
}
