/// <summary>
/// Serializes a rectangle plus an optional jump action as one dictionary entry through a
/// ContentWriter3. The ISerializerHook method first registers the action's targets in one of the
/// two supplied dictionaries, then calls Write. Write registers the object with the writer, opens a
/// dictionary, and adds fixed keys, the bounds and settings-dependent keys. The action's own output
/// goes inside that dictionary, before it is closed and the trailer is written.
/// </summary>
internal sealed class BoundedRenderable : IndexedItem6, ISerializerHook
{
	private readonly SlideJumpAction action;
	private readonly System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;
	internal BoundedRenderable(GenerationContext generationContext, System.Drawing.RectangleF bounds, SlideJumpAction action)
		: base(generationContext)
	{
		this.bounds = bounds;
		this.action = action;
	}
	public override void Write(ContentWriter3 writer)
	{
		ContentWriter3 obj = writer;
		BoundedRenderable obj2 = this;
		obj.AddEntry(obj2);
		writer.WriteDictionaryStart();
		writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580292473));
		writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245207));
		// The numeric entry is written only when the context reports enabled; otherwise the
		// dictionary omits that key.
		if (context.IsEnabled())
		{
			writer.WriteNamedInt(StringDecoder2.GetString(1580292372), 28);
		}
		writer.WriteNamedRectangle(StringDecoder2.GetString(1580292399), bounds);
		if (!context.GetSettings().ehgk())
		{
			writer.WriteNamedString(StringDecoder2.GetString(1580245242), StringDecoder2.GetString(1580245132));
		}
		// A null action leaves only the fixed keys and the bounds; a non-null action writes its
		// entries into the same open dictionary.
		if (action != null)
		{
			action.Execute(writer);
		}
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
	}
	void ISerializerHook.__nfd300e4e105ae789445464bf(ContentWriter3 writer, System.Collections.Generic.IDictionary<string, TextAnnotation2> targets, System.Collections.Generic.IDictionary<string, TextAnnotation2> indexTargets)
	{
		ResourceEmitterBase emitter = null;
		// An IndexBinding registers into indexTargets and a ResourceReference6 into targets, each
		// check independently, and both happen before Write emits the dictionary.
		if (action != null)
		{
			IndexBinding indexBinding = action as IndexBinding;
			emitter = indexBinding;
			if (emitter != null)
			{
				emitter.RegisterTargets(indexTargets);
			}
			ResourceReference6 reference = action as ResourceReference6;
			emitter = reference;
			if (emitter != null)
			{
				emitter.RegisterTargets(targets);
			}
		}
		Write(writer);
	}
	internal System.Drawing.RectangleF GetBounds()
	{
		BoundedRenderable obj = this;
		System.Drawing.RectangleF result = obj.bounds;
		return result;
	}
	internal SlideJumpAction GetElement()
	{
		BoundedRenderable obj = this;
		SlideJumpAction result = obj.action;
		return result;
	}
}
