/// <summary>
/// Attribute entry with code 0x80. When applied, it takes the context's owner, a Page2 for a
/// ClipShape and otherwise a Form2. If the owner's dxrf is set, it resets the owner when ehwf is
/// nonempty, then passes ehwh to dxre.
/// </summary>
internal sealed class LayoutReset : AttributeValue2
{
	public override void ApplyEntry(RenderContext2 context)
	{
		// The context must implement IIndexedCollection; any other type makes this cast throw.
		IIndexedCollection collection = (IIndexedCollection)context;

		if (collection is ClipShape)
		{
			Page2 page = (Page2)collection.__nc6801e9380e9b8c4367ff749();

			if (page.dxrf() != null)
			{
				if (page.dxrf().ehwf().Count != 0)
				{
					page.__nb68a80e262f1fa61e95da5ab();
				}

				page.dxre(page.dxrf().ehwh());
			}
		}
		else
		{
			Form2 form = (Form2)collection.__nc6801e9380e9b8c4367ff749();

			if (form.dxrf() != null)
			{
				if (form.dxrf().ehwf().Count != 0)
				{
					form.__nb68a80e262f1fa61e95da5ab();
				}

				form.dxre(form.dxrf().ehwh());
			}
		}
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string Title()
	{
		// The title and the emitted code both use 0x80, so the two must stay in step.
		return AttributeValue2.ToHexString(0x80);
	}

	public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
	{
		emitter.godk(0x80);
	}

	protected internal override void VisitNode(Attribute3 node)
	{
	}
}
