/*
 * Binds a Frame's width and height as read-write ulong properties and registers two callable
 * members through fazg, each receiving the argument array. One forwards a string and a number to
 * aalq. The other forwards a string and an optional argument array to aalt and converts a DomNode2
 * result with ValueConverter.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class SizeMapping : BindingBase<Frame>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74625983);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void RegisterProperties(BindingContext<Frame>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, GetWidth, SetWidth);
		builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadWrite, (Frame frame) => fazb(frame.Height), SetHeight);
		builder.fazg(StringTable.xmn(-74625943), CallWithNumber);
		builder.fazg(StringTable.xmn(-74625127), delegate(Frame target, BindingValue[] args)
		{
			string text = (string)args[0].abcg();
			// The second argument is optional; when only one is given, aalt receives null for the
			// array.
			object[] array = ((args.Length > 1) ? ((object[])args[1].abcg()) : null);
			// Any result that is not a DomNode2, including null, returns the default BindingValue.
			if (!(target.aalt(text, array) is DomNode2 node))
			{
				return default(BindingValue);
			}
			return ValueConverter.cill(node, bybm()).cilj();
		});
	}

	private BindingValue GetWidth(Frame frame)
	{
		return fazb(frame.Width);
	}

	private void SetWidth(Frame frame, BindingValue value)
	{
		// A negative number cannot become a ulong and throws OverflowException; 3.7 rounds to 4.
		frame.Width = (ulong)Convert.ChangeType(value.abdk(), typeof(ulong));
	}

	private BindingValue GetHeight(Frame frame)
	{
		return fazb(frame.Height);
	}

	private void SetHeight(Frame frame, BindingValue value)
	{
		frame.Height = (ulong)Convert.ChangeType(value.abdk(), typeof(ulong));
	}

	private BindingValue CallWithNumber(Frame frame, BindingValue[] args)
	{
		string text = (string)args[0].abcg();
		// This call needs at least two arguments; a shorter array throws IndexOutOfRangeException.
		double num = (double)Convert.ChangeType(args[1].abcg(), typeof(double));
		return fazb(frame.aalq(text, num));
	}

	private BindingValue CallWithArguments(Frame frame, BindingValue[] args)
	{
		string text = (string)args[0].abcg();
		object[] array = ((args.Length > 1) ? ((object[])args[1].abcg()) : null);
		if (!(frame.aalt(text, array) is DomNode2 node))
		{
			return default(BindingValue);
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}
}
