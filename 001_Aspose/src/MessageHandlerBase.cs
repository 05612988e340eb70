/*
 * Base class whose WriteSheet and WriteObject forward to Source() only when IsReadOnly() is true,
 * and always return true. The defaults make the base forward nothing.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells;
internal abstract class MessageHandlerBase : FormulaVisitor
{
	public abstract bool Write(byte[] buffer, int offset, int count);

	protected MessageHandlerBase()
	{
	}

	public virtual bool WriteSheet(Worksheet c)
	{
		// A subclass that returns true here must also override Source, or the call hits null.
		if (IsReadOnly())
		{
			Source().SetSheet(c);
		}
		return true;
	}

	public virtual bool WriteObject(ActionKind c)
	{
		if (IsReadOnly())
		{
			Source().adry(c);
		}
		return true;
	}

	[SpecialName]
	public virtual byte[] Payload()
	{
		return null;
	}

	[SpecialName]
	public virtual bool HasData()
	{
		return false;
	}

	[SpecialName]
	public virtual bool IsReadOnly()
	{
		return false;
	}

	[SpecialName]
	public virtual EvalContext2 Source()
	{
		return null;
	}
}
