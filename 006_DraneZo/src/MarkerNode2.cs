using System;

[Serializable]
internal sealed class MarkerNode2 : CloneableBase
{
	public override bool Process(ExecutionContext context)
	{
		context.Append((ProtocolMessage)this);
		return true;
	}

	public override string GetDescription()
	{
		return StringDecoder2.GetString(1581229965);
	}

	public override object Clone()
	{
		return new MarkerNode2();
	}

	public override int GetHashCode()
	{
		return GetType().GetHashCode();
	}

	/// <summary>
	/// All MarkerNode2 instances are equal, and the type-based hash code keeps that consistent.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is MarkerNode2;
	}

	public override string GetSummary()
	{
		return ToString();
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1580423844) + label + StringDecoder2.GetString(1580423844);
	}
}
