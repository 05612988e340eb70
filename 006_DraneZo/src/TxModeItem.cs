using System.Collections.Generic;

internal sealed class TxModeItem : GraphicsObjectBase
{
	private NodeBinding2 _txMode;

	/// <summary>
	/// Returns null when no mode is bound. A mode value of 1 maps to 0, and every other value maps
	/// to 1.
	/// </summary>
	public override IList<IBinaryData> CollectObjects()
	{
		if (this._txMode != null)
		{
			int value = GraphicsObjectBase.GetIntScalar(this._txMode);
			NumberedItem obj = new NumberedItem();
			if (value == 1)
			{
				obj.SetNumber(0);
			}
			else
			{
				obj.SetNumber(1);
			}
			return new List<IBinaryData>
			{
				(IBinaryData)obj
			};
		}
		return null;
	}

	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(120);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		// The attribute goes out first and the operator byte after it, matching the key built from
		// 120.
		GraphicsObjectBase.WriteAttribute(this._txMode, writer);
		writer.WriteByte(120);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		// Only bindings linked to TxMode are kept; others are ignored.
		if (binding.GetLink() == PclParameter.TxMode)
		{
			this._txMode = binding;
		}
	}

	public NodeBinding2 GetTxMode()
	{
		return this._txMode;
	}

	public void SetTxMode(NodeBinding2 mode)
	{
		this._txMode = mode;
	}
}
