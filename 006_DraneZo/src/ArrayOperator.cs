using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary/>
internal sealed class ArrayOperator : GraphicsObjectBase
{
    /// <summary>
    /// Returns no collected objects.
    /// </summary>
    public override IList<IBinaryData> CollectObjects()
    {
        return null;
    }

	[SpecialName]
    public override string GetKey()
    {
        // The key and the written byte must stay the same value.
        return GraphicsObjectBase.ToHexString(93);
    }

	/// <summary>
	/// Writes the operator code.
	/// </summary>
	public override void WriteTo(CompactBinaryWriter writer)
    {
		writer.WriteByte(93);
    }

	/// <summary>
	/// This operator takes no attributes, so every binding is ignored.
	/// </summary>
	protected internal override void ApplyAttribute(NodeBinding2 source)
	{
	}
}
