/*
 * Defines three serializable commands, each naming its kind and acting on an ExecutionContext in
 * Process, which always returns true. TypeListCommand stores the numeric value at the top of the
 * stack into the current scope as a double, ContainerCommand only peeks at a text segment, and
 * AppendCommand pushes the binding table's count as a float. The default constructors fill
 * allowedTypes once.
 */
using System;
using System.Security.Permissions;
using System.Text;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeListCommand : ConfigurableComponent
{
	private bool initialized = false;

	public TypeListCommand ()
	{
		if (!this.initialized) {
			this.InitializeAllowedTypes();
			this.initialized = true;
		}
	}

	/// <summary>
	/// This constructor sets no allowed types and leaves initialized false.
	/// </summary>
	public TypeListCommand (SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName ()
	{
		return StringDecoder2.GetString(1581231272);
	}

	private void InitializeAllowedTypes ()
	{
		this.allowedTypes = new Type[] { typeof (NumericValue3) };
	}

	public override bool Process (ExecutionContext visitor)
	{
		NumericValue3 tag = visitor.PeekDnh ();
		visitor.GetCurrentScope ().SetValue (tag.ToDouble ());
		return true;
	}
}

[Serializable]
internal sealed class ContainerCommand : ComponentRegistry6
{
	private bool initialized = false;

	public ContainerCommand ()
	{
		if (!this.initialized) {
			this.InitializeAllowedTypes();
			this.initialized = true;
		}
	}

	public ContainerCommand (SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName ()
	{
		return StringDecoder2.GetString(1580720069);
	}

	private void InitializeAllowedTypes ()
	{
		this.allowedTypes = new Type[] { typeof (TextSegment2) };
	}

	public override bool Process (ExecutionContext visitor)
	{
		visitor.PeekAbei ();
		return true;
	}
}

[Serializable]
internal sealed class AppendCommand : ProviderRegistry4
{
	public override string GetKindName ()
	{
		return StringDecoder2.GetString(1580236367);
	}

	public override bool Process (ExecutionContext visitor)
	{
		// Pushes a count only; the binding table itself is not changed.
		visitor.PushFloat (visitor.GetBindingTable ().GetCount ());
		return true;
	}
}
