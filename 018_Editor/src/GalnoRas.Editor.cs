/// <summary>
/// Holds a collection of editor types that share two patterns. One is disposal guarded by a flag,
/// where a handler is raised only after the release is finished. The other is preset value
/// instances that use value-based or identity-based equality. Document input comes from either a
/// path or a readable, seekable stream, and the access mode records whether the stream is owned. On
/// disposal, a resource set releases images and resources found in its list states and in document
/// elements. A start/end colour sequence is enumerated through a small state machine. Several small
/// holder, option and buffer types keep the fields handed to their constructors.
/// </summary>
internal sealed class StyleKeyTable
{
	/// <summary>
	/// There are 215 readonly instance fields, from StyleKey001 to StyleKey215, so each new table
	/// builds all of its entries when it is constructed. Each entry pairs a signed 32-bit key with
	/// a small code. The codes here all fall between 0 and 12, and most entries use 11.
	/// </summary>
	public readonly StyleKeyEntry StyleKey001 = new StyleKeyEntry(-531815406, 11);
	public readonly StyleKeyEntry StyleKey002 = new StyleKeyEntry(-1877480119, 11);
	public readonly StyleKeyEntry StyleKey003 = new StyleKeyEntry(-1605078795, 11);
	public readonly StyleKeyEntry StyleKey004 = new StyleKeyEntry(-912935833, 11);
	public readonly StyleKeyEntry StyleKey005 = new StyleKeyEntry(381356740, 11);
	public readonly StyleKeyEntry StyleKey006 = new StyleKeyEntry(-1846891873, 2);
	public readonly StyleKeyEntry StyleKey007 = new StyleKeyEntry(-1339238634, 11);
	public readonly StyleKeyEntry StyleKey008 = new StyleKeyEntry(74803784, 11);
	public readonly StyleKeyEntry StyleKey009 = new StyleKeyEntry(-1511393374, 1);
	public readonly StyleKeyEntry StyleKey010 = new StyleKeyEntry(-1638799237, 11);
	public readonly StyleKeyEntry StyleKey011 = new StyleKeyEntry(44371506, 11);
	public readonly StyleKeyEntry StyleKey012 = new StyleKeyEntry(1579307584, 11);
	public readonly StyleKeyEntry StyleKey013 = new StyleKeyEntry(-588552170, 11);
	public readonly StyleKeyEntry StyleKey014 = new StyleKeyEntry(92256849, 11);
	public readonly StyleKeyEntry StyleKey015 = new StyleKeyEntry(-1294938940, 11);
	public readonly StyleKeyEntry StyleKey016 = new StyleKeyEntry(-831080593, 2);
	public readonly StyleKeyEntry StyleKey017 = new StyleKeyEntry(303578109, 11);
	public readonly StyleKeyEntry StyleKey018 = new StyleKeyEntry(-1220761936, 11);
	public readonly StyleKeyEntry StyleKey019 = new StyleKeyEntry(-1972185225, 11);
	public readonly StyleKeyEntry StyleKey020 = new StyleKeyEntry(-1061707741, 11);
	public readonly StyleKeyEntry StyleKey021 = new StyleKeyEntry(-2109900569, 2);
	public readonly StyleKeyEntry StyleKey022 = new StyleKeyEntry(2052992903, 11);
	public readonly StyleKeyEntry StyleKey023 = new StyleKeyEntry(1593194452, 11);
	public readonly StyleKeyEntry StyleKey024 = new StyleKeyEntry(-815254606, 1);
	public readonly StyleKeyEntry StyleKey025 = new StyleKeyEntry(1540718233, 2);
	public readonly StyleKeyEntry StyleKey026 = new StyleKeyEntry(1505602316, 11);
	public readonly StyleKeyEntry StyleKey027 = new StyleKeyEntry(1704019299, 2);
	public readonly StyleKeyEntry StyleKey028 = new StyleKeyEntry(1658984592, 1);
	public readonly StyleKeyEntry StyleKey029 = new StyleKeyEntry(1598598169, 11);
	public readonly StyleKeyEntry StyleKey030 = new StyleKeyEntry(-1276282599, 11);
	public readonly StyleKeyEntry StyleKey031 = new StyleKeyEntry(1845154649, 11);
	public readonly StyleKeyEntry StyleKey032 = new StyleKeyEntry(-1523298295, 6);
	public readonly StyleKeyEntry StyleKey033 = new StyleKeyEntry(736404871, 11);
	public readonly StyleKeyEntry StyleKey034 = new StyleKeyEntry(890455958, 2);
	public readonly StyleKeyEntry StyleKey035 = new StyleKeyEntry(-1263754693, 11);
	public readonly StyleKeyEntry StyleKey036 = new StyleKeyEntry(1408386761, 11);
	public readonly StyleKeyEntry StyleKey037 = new StyleKeyEntry(-846302523, 11);
	public readonly StyleKeyEntry StyleKey038 = new StyleKeyEntry(1796793764, 1);
	public readonly StyleKeyEntry StyleKey039 = new StyleKeyEntry(-1592518150, 11);
	public readonly StyleKeyEntry StyleKey040 = new StyleKeyEntry(-8677387, 11);
	public readonly StyleKeyEntry StyleKey041 = new StyleKeyEntry(-1392429282, 11);
	public readonly StyleKeyEntry StyleKey042 = new StyleKeyEntry(1946233541, 11);
	public readonly StyleKeyEntry StyleKey043 = new StyleKeyEntry(-1200540238, 2);
	public readonly StyleKeyEntry StyleKey044 = new StyleKeyEntry(1792898574, 11);
	public readonly StyleKeyEntry StyleKey045 = new StyleKeyEntry(1719827432, 3);
	public readonly StyleKeyEntry StyleKey046 = new StyleKeyEntry(574755109, 11);
	public readonly StyleKeyEntry StyleKey047 = new StyleKeyEntry(-1831516549, 2);
	public readonly StyleKeyEntry StyleKey048 = new StyleKeyEntry(658652673, 11);
	public readonly StyleKeyEntry StyleKey049 = new StyleKeyEntry(-1408022395, 0);
	public readonly StyleKeyEntry StyleKey050 = new StyleKeyEntry(-1670048012, 11);
	public readonly StyleKeyEntry StyleKey051 = new StyleKeyEntry(-866832090, 11);
	public readonly StyleKeyEntry StyleKey052 = new StyleKeyEntry(1537587822, 1);
	public readonly StyleKeyEntry StyleKey053 = new StyleKeyEntry(647834872, 2);
	public readonly StyleKeyEntry StyleKey054 = new StyleKeyEntry(-2103773667, 1);
	public readonly StyleKeyEntry StyleKey055 = new StyleKeyEntry(-40453675, 12);
	public readonly StyleKeyEntry StyleKey056 = new StyleKeyEntry(-835097014, 11);
	public readonly StyleKeyEntry StyleKey057 = new StyleKeyEntry(-883802350, 11);
	public readonly StyleKeyEntry StyleKey058 = new StyleKeyEntry(-1559202299, 11);
	public readonly StyleKeyEntry StyleKey059 = new StyleKeyEntry(-1686924912, 11);
	public readonly StyleKeyEntry StyleKey060 = new StyleKeyEntry(1428233035, 3);
	public readonly StyleKeyEntry StyleKey061 = new StyleKeyEntry(1067633932, 9);
	public readonly StyleKeyEntry StyleKey062 = new StyleKeyEntry(-1800860464, 11);
	public readonly StyleKeyEntry StyleKey063 = new StyleKeyEntry(2039782051, 11);
	public readonly StyleKeyEntry StyleKey064 = new StyleKeyEntry(390456691, 11);
	public readonly StyleKeyEntry StyleKey065 = new StyleKeyEntry(-1783021997, 11);
	public readonly StyleKeyEntry StyleKey066 = new StyleKeyEntry(1658934697, 2);
	public readonly StyleKeyEntry StyleKey067 = new StyleKeyEntry(-1159115652, 2);
	public readonly StyleKeyEntry StyleKey068 = new StyleKeyEntry(497035435, 2);
	public readonly StyleKeyEntry StyleKey069 = new StyleKeyEntry(-1466150456, 11);
	public readonly StyleKeyEntry StyleKey070 = new StyleKeyEntry(-41940377, 11);
	public readonly StyleKeyEntry StyleKey071 = new StyleKeyEntry(611978964, 2);
	public readonly StyleKeyEntry StyleKey072 = new StyleKeyEntry(-762784894, 11);
	public readonly StyleKeyEntry StyleKey073 = new StyleKeyEntry(774712033, 11);
	public readonly StyleKeyEntry StyleKey074 = new StyleKeyEntry(289727268, 11);
	public readonly StyleKeyEntry StyleKey075 = new StyleKeyEntry(1127044914, 11);
	public readonly StyleKeyEntry StyleKey076 = new StyleKeyEntry(-1057939958, 3);
	public readonly StyleKeyEntry StyleKey077 = new StyleKeyEntry(1215035422, 11);
	public readonly StyleKeyEntry StyleKey078 = new StyleKeyEntry(261045812, 12);
	public readonly StyleKeyEntry StyleKey079 = new StyleKeyEntry(-45445981, 3);
	public readonly StyleKeyEntry StyleKey080 = new StyleKeyEntry(223434807, 11);
	public readonly StyleKeyEntry StyleKey081 = new StyleKeyEntry(1583554099, 1);
	public readonly StyleKeyEntry StyleKey082 = new StyleKeyEntry(119337202, 2);
	public readonly StyleKeyEntry StyleKey083 = new StyleKeyEntry(1641826538, 1);
	public readonly StyleKeyEntry StyleKey084 = new StyleKeyEntry(-51235551, 11);
	public readonly StyleKeyEntry StyleKey085 = new StyleKeyEntry(658277734, 11);
	public readonly StyleKeyEntry StyleKey086 = new StyleKeyEntry(-436731700, 11);
	public readonly StyleKeyEntry StyleKey087 = new StyleKeyEntry(-722668908, 11);
	public readonly StyleKeyEntry StyleKey088 = new StyleKeyEntry(1659119400, 12);
	public readonly StyleKeyEntry StyleKey089 = new StyleKeyEntry(1590759131, 11);
	public readonly StyleKeyEntry StyleKey090 = new StyleKeyEntry(-425286702, 11);
	public readonly StyleKeyEntry StyleKey091 = new StyleKeyEntry(-1905641603, 2);
	public readonly StyleKeyEntry StyleKey092 = new StyleKeyEntry(-210683258, 11);
	public readonly StyleKeyEntry StyleKey093 = new StyleKeyEntry(-1364990466, 11);
	public readonly StyleKeyEntry StyleKey094 = new StyleKeyEntry(688036148, 2);
	public readonly StyleKeyEntry StyleKey095 = new StyleKeyEntry(-1490209415, 11);
	public readonly StyleKeyEntry StyleKey096 = new StyleKeyEntry(2100829318, 11);
	public readonly StyleKeyEntry StyleKey097 = new StyleKeyEntry(1531514916, 11);
	public readonly StyleKeyEntry StyleKey098 = new StyleKeyEntry(1112682934, 11);
	public readonly StyleKeyEntry StyleKey099 = new StyleKeyEntry(12398265, 11);
	public readonly StyleKeyEntry StyleKey100 = new StyleKeyEntry(269786881, 11);
	public readonly StyleKeyEntry StyleKey101 = new StyleKeyEntry(768456165, 11);
	public readonly StyleKeyEntry StyleKey102 = new StyleKeyEntry(-517375219, 2);
	public readonly StyleKeyEntry StyleKey103 = new StyleKeyEntry(-641432389, 1);
	public readonly StyleKeyEntry StyleKey104 = new StyleKeyEntry(-1914367097, 11);
	public readonly StyleKeyEntry StyleKey105 = new StyleKeyEntry(-1488413847, 2);
	public readonly StyleKeyEntry StyleKey106 = new StyleKeyEntry(1092315664, 2);
	public readonly StyleKeyEntry StyleKey107 = new StyleKeyEntry(609062372, 2);
	public readonly StyleKeyEntry StyleKey108 = new StyleKeyEntry(2108672724, 11);
	public readonly StyleKeyEntry StyleKey109 = new StyleKeyEntry(1446329400, 1);
	public readonly StyleKeyEntry StyleKey110 = new StyleKeyEntry(700266434, 11);
	public readonly StyleKeyEntry StyleKey111 = new StyleKeyEntry(-2031619306, 3);
	public readonly StyleKeyEntry StyleKey112 = new StyleKeyEntry(-1228541694, 11);
	public readonly StyleKeyEntry StyleKey113 = new StyleKeyEntry(1082658033, 2);
	public readonly StyleKeyEntry StyleKey114 = new StyleKeyEntry(17421627, 2);
	public readonly StyleKeyEntry StyleKey115 = new StyleKeyEntry(476590587, 11);
	public readonly StyleKeyEntry StyleKey116 = new StyleKeyEntry(2100835864, 11);
	public readonly StyleKeyEntry StyleKey117 = new StyleKeyEntry(-1739545805, 11);
	public readonly StyleKeyEntry StyleKey118 = new StyleKeyEntry(102772803, 11);
	public readonly StyleKeyEntry StyleKey119 = new StyleKeyEntry(217699854, 11);
	public readonly StyleKeyEntry StyleKey120 = new StyleKeyEntry(899185448, 11);
	public readonly StyleKeyEntry StyleKey121 = new StyleKeyEntry(-1634449908, 11);
	public readonly StyleKeyEntry StyleKey122 = new StyleKeyEntry(-970259245, 11);
	public readonly StyleKeyEntry StyleKey123 = new StyleKeyEntry(-1615354513, 2);
	public readonly StyleKeyEntry StyleKey124 = new StyleKeyEntry(1325527007, 11);
	public readonly StyleKeyEntry StyleKey125 = new StyleKeyEntry(548236912, 11);
	public readonly StyleKeyEntry StyleKey126 = new StyleKeyEntry(-1368845715, 2);
	public readonly StyleKeyEntry StyleKey127 = new StyleKeyEntry(1085001565, 11);
	public readonly StyleKeyEntry StyleKey128 = new StyleKeyEntry(-1755374507, 1);
	public readonly StyleKeyEntry StyleKey129 = new StyleKeyEntry(-303882667, 11);
	public readonly StyleKeyEntry StyleKey130 = new StyleKeyEntry(-1547972972, 11);
	public readonly StyleKeyEntry StyleKey131 = new StyleKeyEntry(599132816, 11);
	public readonly StyleKeyEntry StyleKey132 = new StyleKeyEntry(-238611153, 11);
	public readonly StyleKeyEntry StyleKey133 = new StyleKeyEntry(-1952341241, 2);
	public readonly StyleKeyEntry StyleKey134 = new StyleKeyEntry(-789334873, 11);
	public readonly StyleKeyEntry StyleKey135 = new StyleKeyEntry(-464120994, 11);
	public readonly StyleKeyEntry StyleKey136 = new StyleKeyEntry(340617624, 4);
	public readonly StyleKeyEntry StyleKey137 = new StyleKeyEntry(-454369976, 11);
	public readonly StyleKeyEntry StyleKey138 = new StyleKeyEntry(-405146953, 11);
	public readonly StyleKeyEntry StyleKey139 = new StyleKeyEntry(-299718237, 11);
	public readonly StyleKeyEntry StyleKey140 = new StyleKeyEntry(-1898541321, 6);
	public readonly StyleKeyEntry StyleKey141 = new StyleKeyEntry(-619505389, 11);
	public readonly StyleKeyEntry StyleKey142 = new StyleKeyEntry(-1282595044, 11);
	public readonly StyleKeyEntry StyleKey143 = new StyleKeyEntry(925355784, 2);
	public readonly StyleKeyEntry StyleKey144 = new StyleKeyEntry(-1105450273, 11);
	public readonly StyleKeyEntry StyleKey145 = new StyleKeyEntry(317717643, 11);
	public readonly StyleKeyEntry StyleKey146 = new StyleKeyEntry(2013630518, 11);
	public readonly StyleKeyEntry StyleKey147 = new StyleKeyEntry(-947693969, 11);
	public readonly StyleKeyEntry StyleKey148 = new StyleKeyEntry(134801638, 11);
	public readonly StyleKeyEntry StyleKey149 = new StyleKeyEntry(-592885847, 11);
	public readonly StyleKeyEntry StyleKey150 = new StyleKeyEntry(-1784787955, 11);
	public readonly StyleKeyEntry StyleKey151 = new StyleKeyEntry(1680037188, 11);
	public readonly StyleKeyEntry StyleKey152 = new StyleKeyEntry(-294653035, 11);
	public readonly StyleKeyEntry StyleKey153 = new StyleKeyEntry(-1118545729, 11);
	public readonly StyleKeyEntry StyleKey154 = new StyleKeyEntry(423597265, 1);
	public readonly StyleKeyEntry StyleKey155 = new StyleKeyEntry(399525462, 11);
	public readonly StyleKeyEntry StyleKey156 = new StyleKeyEntry(1531602045, 11);
	public readonly StyleKeyEntry StyleKey157 = new StyleKeyEntry(2044815574, 11);
	public readonly StyleKeyEntry StyleKey158 = new StyleKeyEntry(-1631667735, 11);
	public readonly StyleKeyEntry StyleKey159 = new StyleKeyEntry(-1635855230, 10);
	public readonly StyleKeyEntry StyleKey160 = new StyleKeyEntry(-1904804319, 11);
	public readonly StyleKeyEntry StyleKey161 = new StyleKeyEntry(1849440601, 11);
	public readonly StyleKeyEntry StyleKey162 = new StyleKeyEntry(-1574615221, 12);
	public readonly StyleKeyEntry StyleKey163 = new StyleKeyEntry(-1024436262, 11);
	public readonly StyleKeyEntry StyleKey164 = new StyleKeyEntry(1638103257, 11);
	public readonly StyleKeyEntry StyleKey165 = new StyleKeyEntry(-1307814276, 11);
	public readonly StyleKeyEntry StyleKey166 = new StyleKeyEntry(1050359424, 11);
	public readonly StyleKeyEntry StyleKey167 = new StyleKeyEntry(1761676571, 11);
	private bool reserved;
	public readonly StyleKeyEntry StyleKey168 = new StyleKeyEntry(904287828, 11);
	public readonly StyleKeyEntry StyleKey169 = new StyleKeyEntry(1076215680, 2);
	public readonly StyleKeyEntry StyleKey170 = new StyleKeyEntry(-390581702, 11);
	public readonly StyleKeyEntry StyleKey171 = new StyleKeyEntry(-1647625186, 11);
	public readonly StyleKeyEntry StyleKey172 = new StyleKeyEntry(1119956039, 2);
	public readonly StyleKeyEntry StyleKey173 = new StyleKeyEntry(1728544881, 11);
	public readonly StyleKeyEntry StyleKey174 = new StyleKeyEntry(-576814626, 11);
	public readonly StyleKeyEntry StyleKey175 = new StyleKeyEntry(1553989256, 11);
	public readonly StyleKeyEntry StyleKey176 = new StyleKeyEntry(-1914119835, 11);
	public readonly StyleKeyEntry StyleKey177 = new StyleKeyEntry(1264146388, 0);
	public readonly StyleKeyEntry StyleKey178 = new StyleKeyEntry(282497107, 11);
	public readonly StyleKeyEntry StyleKey179 = new StyleKeyEntry(189465954, 11);
	public readonly StyleKeyEntry StyleKey180 = new StyleKeyEntry(537822283, 8);
	public readonly StyleKeyEntry StyleKey181 = new StyleKeyEntry(1445091413, 11);
	public readonly StyleKeyEntry StyleKey182 = new StyleKeyEntry(-1980065016, 1);
	public readonly StyleKeyEntry StyleKey183 = new StyleKeyEntry(2120385380, 11);
	public readonly StyleKeyEntry StyleKey184 = new StyleKeyEntry(430963001, 11);
	public readonly StyleKeyEntry StyleKey185 = new StyleKeyEntry(1591555657, 2);
	public readonly StyleKeyEntry StyleKey186 = new StyleKeyEntry(1408850460, 3);
	public readonly StyleKeyEntry StyleKey187 = new StyleKeyEntry(285230197, 11);
	public readonly StyleKeyEntry StyleKey188 = new StyleKeyEntry(2009887665, 11);
	public readonly StyleKeyEntry StyleKey189 = new StyleKeyEntry(1062202607, 11);
	public readonly StyleKeyEntry StyleKey190 = new StyleKeyEntry(735077096, 11);
	public readonly StyleKeyEntry StyleKey191 = new StyleKeyEntry(-648280093, 11);
	public readonly StyleKeyEntry StyleKey192 = new StyleKeyEntry(1519962171, 11);
	public readonly StyleKeyEntry StyleKey193 = new StyleKeyEntry(1404183318, 2);
	public readonly StyleKeyEntry StyleKey194 = new StyleKeyEntry(2031146037, 12);
	public readonly StyleKeyEntry StyleKey195 = new StyleKeyEntry(-1811560357, 11);
	public readonly StyleKeyEntry StyleKey196 = new StyleKeyEntry(-256966578, 11);
	public readonly StyleKeyEntry StyleKey197 = new StyleKeyEntry(-1483304520, 11);
	public readonly StyleKeyEntry StyleKey198 = new StyleKeyEntry(-2018986092, 11);
	public readonly StyleKeyEntry StyleKey199 = new StyleKeyEntry(891659718, 11);
	public readonly StyleKeyEntry StyleKey200 = new StyleKeyEntry(-269220553, 11);
	public readonly StyleKeyEntry StyleKey201 = new StyleKeyEntry(-1015007342, 11);
	public readonly StyleKeyEntry StyleKey202 = new StyleKeyEntry(-272822520, 11);
	public readonly StyleKeyEntry StyleKey203 = new StyleKeyEntry(-48679848, 1);
	public readonly StyleKeyEntry StyleKey204 = new StyleKeyEntry(-709150912, 12);
	public readonly StyleKeyEntry StyleKey205 = new StyleKeyEntry(-980684302, 2);
	public readonly StyleKeyEntry StyleKey206 = new StyleKeyEntry(-1521843153, 2);
	public readonly StyleKeyEntry StyleKey207 = new StyleKeyEntry(606517433, 11);
	public readonly StyleKeyEntry StyleKey208 = new StyleKeyEntry(948730288, 11);
	public readonly StyleKeyEntry StyleKey209 = new StyleKeyEntry(-447369875, 11);
	public readonly StyleKeyEntry StyleKey210 = new StyleKeyEntry(-536545428, 11);
	public readonly StyleKeyEntry StyleKey211 = new StyleKeyEntry(1067046523, 11);
	public readonly StyleKeyEntry StyleKey212 = new StyleKeyEntry(270528282, 11);
	public readonly StyleKeyEntry StyleKey213 = new StyleKeyEntry(-2091540029, 11);
	public readonly StyleKeyEntry StyleKey214 = new StyleKeyEntry(285310470, 11);
	public readonly StyleKeyEntry StyleKey215 = new StyleKeyEntry(-1893155007, 11);
}
/// <summary>
/// Abstract document source built in one of two modes, from a path or from a stream. The
/// constructor used determines accessMode, which Dispose later reads to decide whether the stream
/// belongs to this object.
/// </summary>
internal abstract class DataSource : FileSourceBase, IDisposableResource, System.IDisposable, System.IEquatable<FileSourceBase>
{
	/// <summary>
	/// Keeps only the bare file name. Both constructors strip the directory and the last extension
	/// from the name argument.
	/// </summary>
	private readonly string documentName;
	/// <summary>
	/// Records the stream's Position at construction, so the source begins at the caller's offset.
	/// Only the stream constructor sets it.
	/// </summary>
	private long streamStartPosition;
	/// <summary>
	/// Only the stream constructor sets this. Dispose releases it and clears it, but only when the
	/// source owns the stream.
	/// </summary>
	private System.IO.Stream documentStream;
	/// <summary>
	/// Only the path constructor sets this. Dispose clears it in every mode.
	/// </summary>
	private string documentPath;
	private readonly System.Text.Encoding documentEncoding;
	protected readonly DataAccessMode accessMode;
	private bool isDisposed;
	/// <summary>
	/// Invoked once, when the first Dispose call completes. Later calls return early before
	/// reaching it.
	/// </summary>
	private System.EventHandler disposedHandler;
	/// <summary>
	/// Checks run in order: name, then path, then encoding. When several arguments are bad, the
	/// first failing check is the one reported. In this mode documentStream stays null.
	/// </summary>
	protected internal DataSource(string name, string path, System.Text.Encoding encoding)
	{
		if (StringUtil.IsNullOrEmpty(name))
		{
			throw new System.ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137641)), StringTable.Lookup(2080348515));
		}
		if (StringUtil.IsNullOrEmpty(path))
		{
			throw new System.ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137684)), StringTable.Lookup(2080348526));
		}
		if (encoding == null)
		{
			throw new System.ArgumentNullException(StringTable.Lookup(2080348533));
		}
		// GetFileNameWithoutExtension removes only the last extension. For example,
		// "docs/report.final.html" becomes "report.final".
		documentName = System.IO.Path.GetFileNameWithoutExtension(name);
		this.documentPath = path;
		documentEncoding = encoding;
		accessMode = DataAccessMode.FromPath;
	}
	/// <summary>
	/// Validation order is name, encoding, stream null, readable, seekable, non-empty, and enough
	/// data left after the position. autoDispose decides whether Dispose closes the stream.
	/// </summary>
	protected internal DataSource(string name, System.IO.Stream stream, System.Text.Encoding encoding, bool autoDispose)
	{
		if (StringUtil.IsNullOrEmpty(name))
		{
			throw new System.ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137641)), StringTable.Lookup(2080348544));
		}
		if (encoding == null)
		{
			throw new System.ArgumentNullException(StringTable.Lookup(2080348559));
		}
		if (stream == null)
		{
			throw new System.ArgumentNullException(StringTable.Lookup(2080348570));
		}
		if (!stream.CanRead)
		{
			throw new System.ArgumentException(StringTable.Lookup(2080137249), StringTable.Lookup(2080348577));
		}
		// Seekability must be checked before Length and Position are read, because non-seekable
		// streams may throw NotSupportedException from those members.
		if (!stream.CanSeek)
		{
			throw new System.ArgumentException(StringTable.Lookup(2080137292), StringTable.Lookup(2080348588));
		}
		if (stream.Length < 1)
		{
			throw new System.ArgumentException(StringTable.Lookup(2080137339), StringTable.Lookup(2080348603));
		}
		// At least two bytes must remain from the current position. With Length 10, Position 9 is
		// rejected and Position 8 is accepted. A one-byte stream always fails here, because Length
		// - 1 is 0.
		if (stream.Position >= stream.Length - 1)
		{
			throw new System.ArgumentException(StringTable.Lookup(2080137379), StringTable.Lookup(2080348614));
		}
		documentName = System.IO.Path.GetFileNameWithoutExtension(name);
		documentEncoding = encoding;
		documentStream = stream;
		streamStartPosition = stream.Position;
		// FromStreamAutoDispose hands ownership of the stream to this source. FromStream leaves
		// the caller responsible for closing it.
		accessMode = (autoDispose ? DataAccessMode.FromStreamAutoDispose : DataAccessMode.FromStream);
	}
	/// <summary>
	/// Equality is reference identity. Two sources built from the same path or stream are still
	/// unequal.
	/// </summary>
	public bool Equals(FileSourceBase other)
	{
		return (object)this == other;
	}
	/// <summary>
	/// Idempotent: a second call returns at once and does not raise the handler again. The flag is
	/// set before the handler runs, so the handler sees the source as already disposed.
	/// </summary>
	public void Dispose()
	{
		if (isDisposed)
		{
			return;
		}
		if (documentStream != null && accessMode == DataAccessMode.FromStreamAutoDispose)
		{
			documentStream.Dispose();
			documentStream = null;
		}
		documentPath = null;
		isDisposed = true;
		if (disposedHandler != null)
		{
			disposedHandler(this, System.EventArgs.Empty);
		}
	}
}
/// <summary>
/// Disposable resource set attached to a root cell node. Equality is reference identity, and the
/// hash comes from a per-instance GUID.
/// </summary>
internal sealed class ResourceSet : ResourceSetBase, System.IEquatable<ResourceSet>, IDisposableResource, System.IDisposable
{
	private ResourceState state;
	private readonly ResourceTracker tracker;
	/// <summary>
	/// A new GUID is made for every instance and is used only for hashing. Because equality is by
	/// reference, equal objects always share the same id.
	/// </summary>
	private readonly System.Guid id;
	private readonly NamedItemCollection listStates;
	/// <summary>
	/// The constructor never assigns this, so it can be null. Dispose checks for null or empty
	/// before iterating.
	/// </summary>
	private System.Collections.Generic.List<ResourceEntry> entries;
	private readonly NameTable nameTable;
	private bool isDisposed;
	private System.EventHandler disposedHandler;
	/// <summary>
	/// Private, so only code inside this class can create sets. The base fields are assigned before
	/// the tracker is built, because the tracker receives base.resourceContext and would otherwise
	/// get the value from before assignment. The root is attached last, after every field is
	/// populated.
	/// </summary>
	private ResourceSet(CellNode root, ResourceOptions options, ResourceContext context)
	{
		state = ResourceState.None;
		nameTable = new NameTable();
		base.rootNode = root;
		base.resourceOptions = options;
		base.resourceContext = context;
		listStates = new NamedItemCollection();
		tracker = new ResourceTracker(this, base.resourceContext);
		id = System.Guid.NewGuid();
		NodeBase.Attach(base.rootNode, this);
	}
	public bool Equals(ResourceSet other)
	{
		return (object)this == other;
	}
	/// <summary>
	/// Null returns false and the same reference returns true. Any other ResourceSet falls through
	/// to the reference comparison, so the result is identity in every case.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		return obj is ResourceSet && Equals((ResourceSet)obj);
	}
	/// <summary>
	/// Casting to object compares references directly and avoids calling this operator recursively.
	/// Two nulls compare equal, while one null and one instance compare unequal.
	/// </summary>
	public static bool operator ==(ResourceSet left, ResourceSet right)
	{
		return (object)left == right;
	}
	public static bool operator !=(ResourceSet left, ResourceSet right)
	{
		return !((object)left == right);
	}
	/// <summary>
	/// The hash stays stable for the object's lifetime because the id is readonly.
	/// </summary>
	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
	/// <summary>
	/// Releases in a fixed order: entries first, then images and resources inside list states, then
	/// resources held by matching document elements. Only after all of that does it set the flag
	/// and raise the handler. If a nested Dispose throws, isDisposed stays false and a later call
	/// starts again from the beginning.
	/// </summary>
	public void Dispose()
	{
		if (isDisposed)
		{
			return;
		}
		if (!ListHelper.IsNullOrEmpty(entries))
		{
			foreach (ResourceEntry item in entries)
			{
				item.Dispose();
			}
		}
		if (!ListHelper.IsNullOrEmpty(listStates))
		{
			// Null list states are skipped. Each non-null state is enumerated as a set of
			// components.
			foreach (ListState item2 in listStates)
			{
				if (item2 == null)
				{
					continue;
				}
				foreach (IComponent item3 in item2)
				{
					// For a layout spec, the resource on every label entry that has one is
					// disposed. continue then moves on without testing the component as a value
					// set.
					if (item3 is LayoutSpec layoutSpec)
					{
						foreach (LayoutSpec.LabelTable.LabelEntry item4 in layoutSpec.GetLabelTable().GetEntries())
						{
							if (item4.GetResource() != null)
							{
								item4.GetResource().Dispose();
							}
						}
						continue;
					}
					// Components that are neither layout specs nor bound value sets hold nothing
					// released here.
					if (!(item3 is BoundValueSet valueSet))
					{
						continue;
					}
					// Each value is tested against four kinds in order, and the first match wins.
					// A list-style image releases its image. An image reference releases the image
					// it points to. A background image releases each of its sources, and a
					// background shorthand releases the sources of its background image.
					foreach (IKeywordValue2 item5 in valueSet.GetValues())
					{
						ListStyleImage listStyleImage = item5 as ListStyleImage;
						if (listStyleImage != null && listStyleImage.GetImage() != null)
						{
							listStyleImage.GetImage().Dispose();
							continue;
						}
						ImageReferenceValue imageReference = item5 as ImageReferenceValue;
						if (imageReference != null && imageReference.GetImageReference().GetImage() != null)
						{
							imageReference.GetImageReference().GetImage().Dispose();
							continue;
						}
						BackgroundImageValue backgroundImage = item5 as BackgroundImageValue;
						if (backgroundImage != null)
						{
							foreach (IPageSource item6 in backgroundImage.GetSources())
							{
								// Only sources that are ResourceBase instances are disposed. Any
								// other page source is left alone.
								ResourceBase resource = item6 as ResourceBase;
								if (resource != null)
								{
									resource.Dispose();
								}
							}
							continue;
						}
						BackgroundShorthandValue background = item5 as BackgroundShorthandValue;
						if (background == null)
						{
							continue;
						}
						foreach (IPageSource item7 in background.GetBackgroundImage().GetSources())
						{
							ResourceBase resource2 = item7 as ResourceBase;
							if (resource2 != null)
							{
								resource2.Dispose();
							}
						}
					}
				}
			}
		}
		// Each element with this tag name is wrapped in a StyleInfo. A resource it holds is
		// disposed and then reset on the wrapper.
		foreach (StyleInfo item8 in GetDocument().GetElementsByTagName(StringTable.Lookup(2080160897)).ConvertAll(node => new StyleInfo(node)))
		{
			if (item8.GetResource() != null)
			{
				item8.GetResource().Dispose();
				item8.ResetResource();
			}
		}
		// Elements with this second tag are wrapped in a PlainStyleItem. Their resources are
		// disposed, but unlike the loop above, nothing is reset afterwards.
		foreach (PlainStyleItem item9 in GetDocument().GetElementsByTagName(StringTable.Lookup(2080296708)).ConvertAll(node => new PlainStyleItem(node)))
		{
			if (item9.GetResource() != null)
			{
				item9.GetResource().Dispose();
			}
		}
		isDisposed = true;
		if (disposedHandler != null)
		{
			disposedHandler(this, System.EventArgs.Empty);
		}
	}
}
/// <summary>
/// Value type for the "margin-left" property with shared preset instances. Equals, both operators
/// and the hash all defer to ValueBase.
/// </summary>
internal sealed class MarginLeft : ValueBase, System.IEquatable<MarginLeft>
{
	public const string Name = "margin-left";
	/// <summary>
	/// The explicit byte cast selects the byte constructor for zero. The presets 1, 2 and 3 that
	/// follow convert to byte implicitly as constants.
	/// </summary>
	public static readonly MarginLeft Option0 = new MarginLeft((byte)0);
	public static readonly MarginLeft OptionDefault = new MarginLeft(DimensionValue.Full);
	public static readonly MarginLeft Option1 = new MarginLeft(1);
	public static readonly MarginLeft Option2 = new MarginLeft(2);
	public static readonly MarginLeft Option3 = new MarginLeft(3);
	/// <summary>
	/// The public constructor leaves the value at whatever default the base constructor sets.
	/// </summary>
	public MarginLeft()
	{
	}
	private MarginLeft(byte value)
		: base(value)
	{
	}
	private MarginLeft(DimensionValue value)
		: base(value)
	{
	}
	/// <summary>
	/// Both Equals overloads and both operators call the same ValueBase.AreEqual, so all four
	/// always agree.
	/// </summary>
	public bool Equals(MarginLeft other)
	{
		return ValueBase.AreEqual(this, other);
	}
	public override bool Equals(object other)
	{
		return ValueBase.AreEqual(this, other);
	}
	/// <summary>
	/// Scales the base hash by 777, wrapping on overflow in an unchecked context. For example, a
	/// base hash of 2 gives 1554.
	/// </summary>
	public override int GetHashCode()
	{
		return 777 * base.GetHashCode();
	}
	public static bool operator ==(MarginLeft left, MarginLeft right)
	{
		return ValueBase.AreEqual(left, right);
	}
	public static bool operator !=(MarginLeft left, MarginLeft right)
	{
		return !ValueBase.AreEqual(left, right);
	}
}
/// <summary>
/// Keeps the service hub it was given at construction and does nothing else with it.
/// </summary>
internal sealed class ContextHolder
{
	private readonly ServiceHub hub;
	internal ContextHolder(ServiceHub serviceHub)
	{
		hub = serviceHub;
	}
}
/// <summary>
/// Construction runs the base InitializeInstance for the document type given as the type argument.
/// </summary>
internal sealed class DocumentInitializer : ReflectiveCodecBase<DocumentInitializer>
{
	public DocumentInitializer()
	{
		InitializeInstance<ZenbeMex.Document>();
	}
}
/// <summary>
/// Passes the constant 26 to the base record kind. recordValue starts at zero.
/// </summary>
internal sealed class FixedRecord : BaseRecordKind
{
	private short recordValue;
	public FixedRecord()
		: base(26)
	{
	}
}
internal abstract partial class PairedSequence : System.Collections.Generic.IEnumerable<ColorTerm>, System.Collections.IEnumerable
{
	/// <summary>
	/// Enumerator whose index encodes its state. -1 means before the start, 0 means the start has
	/// been returned, 1 and above mean the position in the owner, and -2 means finished.
	/// </summary>
	private sealed class PairEnumerator : System.Collections.Generic.IEnumerator<ColorTerm>, System.Collections.IEnumerator, System.IDisposable
	{
		private readonly PairedSequence owner;
		private ColorTerm current;
		private int index;
		public ColorTerm Current
		{
			get
			{
				return current;
			}
		}
		object System.Collections.IEnumerator.Current
		{
			get
			{
				return current;
			}
		}
		internal PairEnumerator(PairedSequence sequence)
		{
			owner = sequence;
			index = -1;
			// Current holds a currentColor term, never null, both before the first MoveNext and
			// after enumeration ends.
			current = ColorTerm.Create(CssColor.CurrentColorInstance);
		}
		/// <summary>
		/// With count 3, the sequence is start, end, owner[2], and then false. From index 1, the
		/// check 1 &gt;= 2 fails, so the index moves to 2. At index 2 the check 2 &gt;= 2 ends the
		/// loop. Start and end are always returned, even when the count is below 2.
		/// </summary>
		public bool MoveNext()
		{
			switch (index)
			{
			case -2:
				current = ColorTerm.Create(CssColor.CurrentColorInstance);
				return false;
			case -1:
				current = owner.GetStart();
				index = 0;
				return true;
			case 0:
				current = owner.GetEnd();
				index = 1;
				return true;
			default:
				if (index >= owner.GetCount() - 1)
				{
					// Moving to -2 makes every later MoveNext return false without reading the
					// owner again.
					index = -2;
					current = ColorTerm.Create(CssColor.CurrentColorInstance);
					return false;
				}
				index += 1;
				current = owner[index];
				return true;
			}
		}
		public void Dispose()
		{
		}
		/// <summary>
		/// Returning the index to -1 makes the next MoveNext yield the start item again.
		/// </summary>
		public void Reset()
		{
			index = -1;
			current = ColorTerm.Create(CssColor.CurrentColorInstance);
		}
	}
	private ColorTerm startItem;
	private ColorTerm endItem;
	/// <summary>
	/// Extra items after the pair. The constructor never sets this, so it can be null, and ToString
	/// checks for that.
	/// </summary>
	private System.Collections.Generic.List<ColorTerm> extraItems;
	protected PairedSequence(ColorTerm start, ColorTerm end)
	{
		startItem = start;
		endItem = end;
	}
	/// <summary>
	/// Writes start, the separator and end, then the separator and the item for each extra. For
	/// example, start A, end B and extras [C] give A, separator, B, separator, C. The builder comes
	/// from a pool and is returned to it by GetStringAndRelease.
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = StringBuilderFactory.Acquire();
		stringBuilder.Append(startItem.ToString());
		stringBuilder.Append(StringTable.Lookup(2080127471));
		stringBuilder.Append(endItem.ToString());
		if (!ListHelper.IsNullOrEmpty(extraItems))
		{
			foreach (ColorTerm item in extraItems)
			{
				stringBuilder.Append(StringTable.Lookup(2080127471));
				stringBuilder.Append(item.ToString());
			}
		}
		return StringBuilderFactory.GetStringAndRelease(stringBuilder);
	}
	/// <summary>
	/// Every call returns a fresh enumerator, so separate loops keep independent positions.
	/// </summary>
	public System.Collections.Generic.IEnumerator<ColorTerm> GetEnumerator()
	{
		return new PairedSequence.PairEnumerator(this);
	}
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
internal abstract class NodeBase2
{
	protected FormatOptions parentNode;
	protected string label;
	/// <summary>
	/// The list is created when each node is initialised, so children is non-null after
	/// construction.
	/// </summary>
	protected System.Collections.Generic.List<NodeBase2> children = new System.Collections.Generic.List<NodeBase2>();
	internal NodeBase2(FormatOptions owner, string text)
	{
		parentNode = owner;
		label = text;
	}
}
/// <summary>
/// Value type for the "border-bottom-width" property. It has three presets built from ValueMode and
/// three from byte constants. Equality goes through KeywordValueBase, and the hash is the base hash
/// scaled by 444.
/// </summary>
internal sealed class BorderBottomWidth : KeywordValueBase, System.IEquatable<BorderBottomWidth>
{
	public const string Name = "border-bottom-width";
	public static readonly BorderBottomWidth Option0 = new BorderBottomWidth(ValueMode.Default);
	public static readonly BorderBottomWidth Option1 = new BorderBottomWidth(ValueMode.Flag);
	public static readonly BorderBottomWidth Option2 = new BorderBottomWidth(ValueMode.Marker);
	public static readonly BorderBottomWidth Option3 = new BorderBottomWidth(1);
	public static readonly BorderBottomWidth Option4 = new BorderBottomWidth(2);
	public static readonly BorderBottomWidth Option5 = new BorderBottomWidth(3);
	public BorderBottomWidth()
	{
	}
	private BorderBottomWidth(byte value)
		: base(value)
	{
	}
	private BorderBottomWidth(ValueMode value)
		: base(value)
	{
	}
	/// <summary>
	/// Equals, Equals(object) and both operators share KeywordValueBase.AreEqual, so they always
	/// agree.
	/// </summary>
	public bool Equals(BorderBottomWidth other)
	{
		return KeywordValueBase.AreEqual(this, other);
	}
	public override bool Equals(object other)
	{
		return KeywordValueBase.AreEqual(this, other);
	}
	public override int GetHashCode()
	{
		return 444 * base.GetHashCode();
	}
	public static bool operator ==(BorderBottomWidth left, BorderBottomWidth right)
	{
		return KeywordValueBase.AreEqual(left, right);
	}
	public static bool operator !=(BorderBottomWidth left, BorderBottomWidth right)
	{
		return !KeywordValueBase.AreEqual(left, right);
	}
}
/// <summary>
/// The constructor sets no field, so both callbacks start as null and both flags start as false.
/// </summary>
internal sealed class MergeState
{
	private SavingCallbackBase primaryCallback;
	private SavingCallbackBase secondaryCallback;
	private QuoteKind quoteKind;
	private bool isStarted;
	private bool isCompleted;
	public MergeState()
	{
	}
}
internal sealed class PairHolder
{
	private LeftValue first;
	private RightValue second;
	public PairHolder()
	{
	}
}
/// <summary>
/// Struct value for the "widows" property. Two values are equal exactly when their count fields
/// match.
/// </summary>
internal struct WidowControl : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<WidowControl>
{
	public const string Name = "widows";
	public static readonly WidowControl Value2 = new WidowControl(2);
	public static readonly WidowControl ValueMinus1 = new WidowControl(-1);
	public static readonly WidowControl ValueMinus2 = new WidowControl(-2);
	public static readonly WidowControl ValueMinus3 = new WidowControl(-3);
	private readonly short count;
	/// <summary>
	/// The int constants 2, -1, -2 and -3 convert to short implicitly because each one fits in
	/// range.
	/// </summary>
	private WidowControl(short value)
	{
		count = value;
	}
	public bool Equals(WidowControl other)
	{
		return count == other.count;
	}
	/// <summary>
	/// Null returns false. Only a boxed WidowControl is compared by count, and any other
	/// IKeywordValue2 type is unequal.
	/// </summary>
	public override bool Equals(object other)
	{
		if (other == null)
		{
			return false;
		}
		return other is WidowControl && Equals((WidowControl)other);
	}
	public override int GetHashCode()
	{
		return count.GetHashCode();
	}
	/// <summary>
	/// Defers to Equals. Two default instances both hold a count of 0, so they compare equal.
	/// </summary>
	public static bool operator ==(WidowControl left, WidowControl right)
	{
		return left.Equals(right);
	}
	public static bool operator !=(WidowControl left, WidowControl right)
	{
		return !left.Equals(right);
	}
}
internal sealed partial class BulletedTextFrame : ShapeContext
{
	internal sealed partial class BulletFormat
	{
		private BulletedTextFrame.BulletSource source;
		private Aspose.Slides.BulletType bulletType;
		private Aspose.Slides.NumberedBulletStyle numberedStyle;
		private BulletColor color;
		/// <summary>
		/// Each argument passes through its own Set overload in a fixed order: source, bullet type,
		/// numbered style, then colour.
		/// </summary>
		private BulletFormat(BulletedTextFrame.BulletSource bulletSource, Aspose.Slides.BulletType type, Aspose.Slides.NumberedBulletStyle style, BulletColor bulletColor)
		{
			Set(bulletSource);
			Set(type);
			Set(style);
			Set(bulletColor);
		}
	}
	private readonly Aspose.Slides.ITextFrame textFrame;
	/// <summary>
	/// textFrame is assigned before CreateFormat receives this, so it is already set if the factory
	/// reads it.
	/// </summary>
	public BulletedTextFrame(ShapeContext parent, NodeBase node, Aspose.Slides.ITextFrame frame)
		: base(parent, node)
	{
		textFrame = frame;
		Format = CreateFormat(this);
	}
}
internal sealed partial class ByteBuffer
{
	private int length;
	private bool hasHighBytes;
	private byte[] buffer;
	/// <summary>
	/// Every instance gets its own copy of this fifteen-entry table when it is initialised.
	/// </summary>
	private int[] offsets = new int[15]
	{
		13, 44, 21, 76, 54, 92, 34, 23, 34, 15,
		87, 129, 13, 58, 45
	};
	/// <summary>
	/// In Unicode mode, the first byte strictly between 128 and 192 sets hasHighBytes and stops the
	/// scan. For example, {65, 130} sets the flag at index 1, while 128 or 192 alone would not. The
	/// array is then kept by reference.
	/// </summary>
	internal ByteBuffer(byte[] bufContainer, bool isUnicode)
	{
		if (isUnicode && bufContainer != null)
		{
			for (int i = 0; i < bufContainer.Length; i++)
			{
				if (bufContainer[i] > 128 && bufContainer[i] < 192)
				{
					hasHighBytes = true;
					break;
				}
			}
			buffer = bufContainer;
		}
		else
		{
			// A null array, including one passed with isUnicode true, or fewer than 15 bytes
			// returns early. In that case the buffer stays null and length stays 0.
			if (bufContainer == null || bufContainer.Length < 15)
			{
				return;
			}
			hasHighBytes = false;
			Prepare(bufContainer.Length, hasHighBytes);
		}
	}
}
internal sealed partial class SourceStreamWrapper : MetricsBase, System.IDisposable
{
	private LazyScope source;
	private byte[] buffer;
	private readonly int firstOffset;
	private readonly int secondOffset;
	/// <summary>
	/// A null scope throws ArgumentNullException and a closed scope throws NotSupportedException.
	/// The buffer is sized from the scope before the two offset reads, and those reads run in order
	/// after source and buffer are set.
	/// </summary>
	public SourceStreamWrapper(LazyScope scope)
	{
		if (scope == null)
		{
			throw new System.ArgumentNullException();
		}
		if (scope.IsClosed())
		{
			throw new System.NotSupportedException();
		}
		source = scope;
		buffer = new byte[scope.GetBufferSize()];
		firstOffset = this.ReadFirstOffset();
		secondOffset = ReadSecondOffset();
	}
	/// <summary>
	/// Disposes the scope once and clears the reference, so a second call does nothing. The buffer
	/// is left allocated.
	/// </summary>
	public void Dispose()
	{
		if (source != null)
		{
			source.Dispose();
			source = null;
		}
	}
}
/// <summary>
/// Abstract contract with no shared logic of its own. Derived classes supply every character,
/// string and validation operation.
/// </summary>
internal abstract class StringUtilityBase
{
	public abstract char GetFirstChar();
	public abstract char GetSecondChar();
	public abstract char GetThirdChar();
	public abstract char GetFourthChar();
	public abstract string Join(string first, string second);
	public abstract string Join(string[] values);
	public abstract string Replace(string value, string replacement);
	public abstract string Normalize(string value);
	public abstract string Reverse(string value);
	public abstract string Escape(string value);
	public abstract string Unescape(string value);
	public abstract string Wrap(string value);
	public abstract char[] GetCharBuffer();
	public abstract char[] GetCharSet();
	public abstract string Pad(string value);
	public abstract string GetPrefix();
	public abstract string GetSuffix();
	public abstract string GetName();
	public abstract bool IsValid(string value);
	public abstract bool IsReserved(string value);
}
internal static class SupportedTypes
{
	private static readonly NamedItemCollection3 properties;
	/// <summary>
	/// The static constructor runs once, before the class is first used. It adds 21 property
	/// entries in the listed order, which is not numeric: 13 comes before 11, 18 before 17, and 08
	/// is added last. Entries 03, 09, 14 and 19 are never added.
	/// </summary>
	static SupportedTypes()
	{
		properties = new NamedItemCollection3();
		properties.Add(CssPropertyInfo.Property01);
		properties.Add(CssPropertyInfo.Property02);
		properties.Add(CssPropertyInfo.Property04);
		properties.Add(CssPropertyInfo.Property05);
		properties.Add(CssPropertyInfo.Property06);
		properties.Add(CssPropertyInfo.Property07);
		properties.Add(CssPropertyInfo.Property13);
		properties.Add(CssPropertyInfo.Property11);
		properties.Add(CssPropertyInfo.Property12);
		properties.Add(CssPropertyInfo.Property10);
		properties.Add(CssPropertyInfo.Property15);
		properties.Add(CssPropertyInfo.Property16);
		properties.Add(CssPropertyInfo.Property18);
		properties.Add(CssPropertyInfo.Property17);
		properties.Add(CssPropertyInfo.Property20);
		properties.Add(CssPropertyInfo.Property21);
		properties.Add(CssPropertyInfo.Property22);
		properties.Add(CssPropertyInfo.Property23);
		properties.Add(CssPropertyInfo.Property24);
		properties.Add(CssPropertyInfo.Property25);
		properties.Add(CssPropertyInfo.Property08);
	}
}
