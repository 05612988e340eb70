/*
 * Base for handlers: a ThreadLocal gives each thread its own array of 27 handler instances, built
 * on that thread's first access, and the base Apply throws with the type name, so subclasses
 * override it.
 */
using System;
using System.Threading;

[Serializable]
internal class ChangeHandlerBase : tnu
{
	private static ThreadLocal<tnu[]> handlers = new ThreadLocal<tnu[]>(() => new tnu[]
	{
		new xkb(),
		new vun(),
		new kvu(),
		new arq(),
		new WriteByteCommand(),
		new yju(),
		new fdn(),
		new abao(),
		new rnd(),
		new ablv(),
		new uve(),
		new wqr(),
		new uav(),
		new jcp(),
		new fdo(),
		new hkk(),
		new ajr(),
		new fze(),
		new owb(),
		new icv(),
		new azq(),
		new wya(),
		new bnu(),
		new ibo(),
		new fnm(),
		new CommitChange(),
		new aaqg()
	});

	/// <summary>
	/// Returns the calling thread's array, the same one on every call from that thread.
	/// </summary>
	public override tnu[] __n92061d5def8639a0dfc63711()
	{
		return ChangeHandlerBase.handlers.Value;
	}

	public override bool Apply(RenderContext2 context)
	{
		throw new Exception(StringTable2.ezih(936624006) + GetType());
	}
}
