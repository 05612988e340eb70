/// <summary>
/// Plain data holders with public fields and no behavior, plus three abstract bases whose members
/// implementations must supply. None of the holders sets its fields, so reference fields such as
/// Data, Values, Text or Source stay null until a caller assigns them. ArrayLongPair is a struct,
/// so assigning it copies the array reference and the offset, not the array contents.
/// </summary>
internal sealed class ByteBuffer2
{
	public byte[] Data;
}

internal sealed class NumberPair
{
	public int Integer;
	public double Real;
}

internal struct ArrayLongPair
{
	public int[] Values;
	public long Offset;
}

internal sealed class PointLabel
{
	public System.Drawing.PointF Position;
	public string Text;
}

internal sealed class LinkPair
{
	public string Source;
	public string Target;
}

/// <summary>
/// Unlike the other holders here it is not sealed, so it can be subclassed; each end pairs an int
/// line with a long offset.
/// </summary>
internal class RangeInfo
{
	public int StartLine;
	public long StartOffset;
	public int EndLine;
	public long EndOffset;
}

/// <summary>
/// The Register overloads are protected, so only derived classes can add named actions, each with
/// zero to three typed arguments; outside callers see only Dispose.
/// </summary>
internal abstract class ActionRegistryBase
{
	public abstract void Dispose(ScriptContext context);
	protected abstract void Register(ScriptContext context, string name, System.Action action);
	protected abstract void Register<T1>(ScriptContext context, string name, System.Action<T1> action);
	protected abstract void Register<T1, T2>(ScriptContext context, string name, System.Action<T1, T2> action);
	protected abstract void Register<T1, T2, T3>(ScriptContext context, string name, System.Action<T1, T2, T3> action);
}

internal abstract class ReaderBase : uki
{
	public abstract bool IsEncrypted();
	public abstract vdl GetDocumentInfo();
}

internal abstract class StringKeyBase : fmh
{
	public abstract override string __n72fa31ff95efde9dd909342d();
	public abstract override void Assign(IGraphicsState state);
	public abstract override int __ndae2e72415b7c77594a04b62(string value);
	public abstract override string ToString();
}
