using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary/>
internal sealed class StreamOperator : GraphicsObjectBase
{
    /// <summary>
    /// This stays null until ApplyAttribute sees a stream-name binding or SetStream is called.
    /// </summary>
    private NodeBinding2 stream;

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
        // The key is the hex form of the same byte that WriteTo emits, so the two must change
        // together.
        return GraphicsObjectBase.ToHexString(94);
    }

    /// <summary>
	/// Writes the stream attribute followed by the operator code.
	/// </summary>
	public override void WriteTo(CompactBinaryWriter writer)
    {
        // The attribute is written before the operator byte, following the operands-then-operator
        // order.
        GraphicsObjectBase.WriteAttribute(stream, writer);

        writer.WriteByte(94);
    }

	/// <summary>
	/// Keeps the binding when it links to the stream.
	/// </summary>
	protected internal override void ApplyAttribute(NodeBinding2 source)
	{
		// Bindings with any other link are ignored, and the stored stream is kept.
		if (source.GetLink() == PclParameter.StreamName)
		{
            stream = source;
		}
	}

	/// <summary/>
    public NodeBinding2 GetStream()
    {
        return this.stream;
    }

    /// <summary/>
    public void SetStream(NodeBinding2 value)
    {
		this.stream = value;
    }
}
