/// <summary>
/// A named value whose label and string form are one carriage return; writing it only flushes the
/// render context, and IndexOfName reports 0 for any name.
/// </summary>
internal sealed class CarriageReturnWriter : NamedValueBase
{
	public static readonly string Text = new string(new char[]
	{
		'\r'
	});
	public override string GetLabel()
	{
		return CarriageReturnWriter.Text;
	}

	public override void WriteTo(IRenderContext context)
	{
		context.Flush();
	}

	public override int IndexOfName(string name)
	{
		return 0;
	}

	public override string ToString()
	{
		return CarriageReturnWriter.Text;
	}
}
