/*
 * Registers the members of a node-like script type and answers member access for it. The getters
 * read the value from cdii(), and the setters clear or replace it. One name renders the node's
 * markup into a string, others call cdik or cdil, and one returns cdih() through eodt. Any other
 * name falls through to the base accessor.
 */
using System.Text;

internal sealed class NodeRegistrar : gwf
{
	/// <summary>
	/// Seven names go through atsz and the rest through atta. Two of the atta entries are
	/// read-only, and the -1519379294 entry is listed twice.
	/// </summary>
	public override void RegisterMembers()
	{
		atsz(StringTable.fqxy(-1519379186));
		atsz(StringTable.fqxy(-1519379140));
		atsz(StringTable.fqxy(-1519379156));
		atsz(StringTable.fqxy(-1519379105));
		atsz(StringTable.fqxy(-1519379125));
		atsz(StringTable.fqxy(-1519379077));
		atsz(StringTable.fqxy(-1519379050));
		atta(StringTable.fqxy(-1519379395), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519950365), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520114285), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519624360), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520120059), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520120695), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520113166), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519888880), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379069), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379021), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379025), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391319), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519629455), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625071), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519630467), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379207), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625084), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625079), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625038), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625049), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519378982), AttributeKind.Read);
		atta(StringTable.fqxy(-1519738432), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379294), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625335), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520127978), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520043891), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625317), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379178), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520412065), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520392836), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391216), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391217), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379294), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519378954), AttributeKind.Read);
	}

	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		jeb node = (jeb)target.__nb9586971186595b87bb9fe9a();
		// Two names read the same value. When cdii() is null they return eodm() instead of
		// wrapping the null.
		if (name == StringTable.fqxy(-1519379411) || name == StringTable.fqxy(-1519379245))
		{
			if (node.cdii() != null)
			{
				return eodq(node.cdii());
			}
			return eodm();
		}
		if (name == StringTable.fqxy(-1519379367) || name == StringTable.fqxy(-1519379252))
		{
			// With a null argument, the ccpe/ccpf step on fcdc() runs only when cdii() currently
			// holds something, and no new value is set.
			if (args[0].__nb9586971186595b87bb9fe9a() == null)
			{
				if (node.cdii() != null)
				{
					node.fcdc().ccpf(node.fcdc().ccpe(nas.cwyc()));
				}
			}
			else
			{
				// With a non-null argument, an existing entry found by cgot is first put through
				// the same ccpe/ccpf step. Then cdij is called with the text, unless the text
				// equals a fixed table string, in which case nothing new is set.
				if (node.cgot(nas.cwyc()) != null)
				{
					node.fcdc().ccpf(node.fcdc().ccpe(nas.cwyc()));
				}
				if (args[0].ToString() != StringTable.fqxy(-1519521746))
				{
					node.cdij(args[0].ToString());
				}
			}
			// Setting returns eodl() directly and never reaches the base accessor.
			return eodl();
		}
		if (name == StringTable.fqxy(-1519378971))
		{
			efe markup = node.cdin();
			if (markup != null)
			{
				// uow.fccu writes the markup into a fresh StringBuilder, and its text is returned.
				// A node without markup gives eodl().
				StringBuilder builder = new StringBuilder();
				uow.fccu((vhv)markup, builder);
				return eodq(builder.ToString());
			}
			return eodl();
		}
		if (name == StringTable.fqxy(-1519379156))
		{
			node.cdik();
			return eodl();
		}
		if (name == StringTable.fqxy(-1519379186))
		{
			// With exactly one argument, the second parameter of cdil defaults to a table string;
			// otherwise args[1] is used. So ("a") and ("a", x) differ only there.
			node.cdil(args[0].ToString(), (args.Length == 1) ? StringTable.fqxy(-1520378759) : args[1].ToString());
			return eodl();
		}
		if (name == StringTable.fqxy(-1519386083))
		{
			return eodt(node.cdih());
		}
		return base.AccessMember(name, target, args);
	}
}
