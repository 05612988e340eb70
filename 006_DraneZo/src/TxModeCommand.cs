/*
 * Represents a command that carries one TxMode attribute. BindAttribute captures the attribute,
 * and GetOptions turns its value into a single option, mapping 1 to 0 and anything else to 1.
 * WriteTo emits the attribute followed by code 124, the same code CommandName passes to dbvo.
 */
using System.Collections.Generic;
using Aspose.Pcl.Creader.Attr;

internal sealed class TxModeCommand : CommandBase3
{
	private AttributeNode2 txMode;

	public override IList<IValueStore> GetOptions()
	{
		if (txMode != null)
		{
			int mode = CommandBase3.dbvx(txMode);
			CommandOption option = new CommandOption();
			if (mode == 1)
			{
				option.__n44b98d7fbf0465278403ef08(0);
			}
			else
			{
				option.__n44b98d7fbf0465278403ef08(1);
			}
			IList<IValueStore> list = new List<IValueStore>();
			list.Add(option);
			return list;
		}
		// With no attribute bound, the result is null rather than an empty list.
		return null;
	}

	public override string CommandName()
	{
		return dbvo(124);
	}

	public override void WriteTo(Emitter emitter)
	{
		dbvp(txMode, emitter);
		emitter.ffvy(124);
	}

	protected internal override void BindAttribute(AttributeNode2 attribute)
	{
		// Attributes with other names are ignored, and a later TxMode attribute replaces an
		// earlier one.
		if (attribute.cgbd() == AttrName.TxMode)
		{
			txMode = attribute;
		}
	}

	public AttributeNode2 GetTxMode()
	{
		return txMode;
	}

	public void SetTxMode(AttributeNode2 value)
	{
		txMode = value;
	}
}
