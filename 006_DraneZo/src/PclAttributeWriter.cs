/*
 * Registers Container2 under the root type with no static properties. Each time an operand is
 * created, it binds a decoded name to the container's content, converted to that content's runtime
 * type.
 */
using System;

internal sealed class PclAttributeWriter : FieldCollector2
{
	private static readonly Type PclType;

	static PclAttributeWriter()
	{
		PclType = typeof(Container2);
	}

	public override void DefineInitialProperties()
	{
	}

	public override Type ComponentType()
	{
		return PclType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}

	protected override void OnCreated(Operand operand)
	{
		Container2 container = (Container2)operand.GetValue();
		// A null container skips both the binding and base.OnCreated, as does a container whose
		// content is null for the binding only.
		if (container == null)
		{
			return;
		}
		if (container.GetContent() != null)
		{
			Bind(operand, StringDecoder2.GetString(1580919257), ConvertValue(container.GetContent(), container.GetContent().GetType()));
		}
		base.OnCreated(operand);
	}
}
