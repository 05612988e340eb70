/*
 * Records a snapshot in the binding table's config table and then leaves "BMC" on the value stack.
 * Execute sets OC, MC to the kind name, and MC#2 to the expression at depth 1. When OC compares
 * equal to a true flag, it stores PayloadNode2 copies of the context, the value stack and the
 * binding table, each built by CapturePayload.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class DescriptorBase3 : ArgumentHandler, ISerializable
{
	/// <summary>
	/// One static array is shared by every instance and returned as-is by GetChildren, so a change
	/// made through any caller is seen everywhere.
	/// </summary>
	private static ArgumentHandler[] children = new ArgumentHandler[29]
	{
		new CaptionedNode(), new NamedSerializer(), new TypeTokenOne(), new CoonsPatchDescriptor(), new LabelledNode(), new ReportWriter2(), new ValueFlagChecker(), new DefaultStringProvider(), new ValueDescriptor2(), new TypeNameProvider3(),
		new LabelledType(), new KindTag(), new DescribedItem3(), new EntryLabelProvider(), new BlankStringRule(), new LabelProvider12(), new ExportJobDescriptor(), new DefaultTitleProvider(), new StringSerializer(), new ObjectStringCommand(),
		new NameOnlyHandler(), new TypeTokenTwo(), new TypeNameOperation2(), new DisplayNameSupplement(), new NamedTypeInfo2(), new EmptyRecord(), new SerializableFault2(), new DefaultStatusHandler(), new SerializableFault()
	};

	public override ArgumentHandler[] GetChildren()
	{
		return children;
	}

	public override bool Execute(ExecutionContext context)
	{
		ConfigTable e = context.GetBindingTable().GetTable();
		e.SetEntry("OC", new SerializableFlag(true));
		e.SetEntry("MC", new StringLiteral(GetKindName()));
		// Read before the stack is reset below, so the value at depth 1 is still present.
		e.SetEntry("MC#2", context.GetValueStackView().PeekExpression(1));
		if (e.GetEntry("OC").Equals(new SerializableFlag(true)))
		{
			e.SetEntry("caolr", CapturePayload(context, context.IsCaptureEnabled()));
			e.SetEntry("mtkzw", CapturePayload(context.GetValueStackView(), context.IsCaptureEnabled()));
			e.SetEntry("bzxct", CapturePayload(context.GetBindingTable(), context.IsCaptureEnabled()));
		}
		context.GetValueStackView().Reset();
		context.GetValueStackView().PushString("BMC");
		return false;
	}

	private static PayloadNode2 CapturePayload(ValueStack stack, bool flag)
	{
		// The node is sized from the stack's count before CopyTo fills it.
		PayloadNode2 result = new PayloadNode2(stack.GetCount(), flag);
		stack.CopyTo(result);
		return result;
	}

	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
	}
}
