/*
 * Carries the shared pieces of one conversion: a document builder, a style resolver, an object
 * factory, an untyped state object and a handler table. Getters return null until the matching
 * setter runs, and setters simply replace the earlier value.
 */
using System.Collections.Generic;
internal sealed class ConverterContext
{
	private CallTarget documentBuilder;

	private ArgumentNode styleResolver;

	private ObjectFactory objectFactory;

	private object state;

	/// <summary>
	/// The field is readonly, but entries can still be added and replaced; keys match by
	/// Expression4's own equality.
	/// </summary>
	internal readonly Dictionary<Expression4, ElementCollection3> handlers = new Dictionary<Expression4, ElementCollection3>();

	internal CallTarget GetDocumentBuilder()
	{
		return documentBuilder;
	}

	internal void SetDocumentBuilder(CallTarget value)
	{
		documentBuilder = value;
	}

	internal ArgumentNode GetStyleResolver()
	{
		return styleResolver;
	}

	internal void SetStyleResolver(ArgumentNode value)
	{
		styleResolver = value;
	}

	internal ObjectFactory GetObjectFactory()
	{
		return objectFactory;
	}

	internal void SetObjectFactory(ObjectFactory value)
	{
		objectFactory = value;
	}

	internal object GetState()
	{
		return state;
	}

	internal void SetState(object value)
	{
		state = value;
	}
}
