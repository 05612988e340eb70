/*
 * Base for handlers that wrap one SvgElement which also implements IHyperlinkElement, giving
 * subclasses handler lookup and element collection. Subclasses provide a name-to-factory table: a
 * handler is looked up by key first, and otherwise built by a named factory from the wrapped
 * element. CollectElements searches the element's children for tags in a name list. When none
 * match, it passes the same request up to a parent collector, forming a chain that ends in null.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal abstract partial class ElementHandlerBase<TElement> : IElementCollector, IRenderer3 where TElement : SvgElement, IHyperlinkElement
{
    private IElementCollector parentCollector;
    private bool parentResolved;
    private Dictionary<string, Func<TElement, FlaggedDisposable>> handlerFactories;
    private TElement element;
    
    #region Abstract Members
    
    protected abstract DocumentNode2 CreateDocument();
    public abstract DocumentNode2 Descriptor();
    protected abstract Dictionary<string, Func<TElement, FlaggedDisposable>> CreateHandlerFactories();
    public abstract IPaint CreatePaint(IResourceSession session, Canvas canvas, float scale, CancellationToken cancellationToken);
    #endregion
    protected ElementHandlerBase(TElement element)
    {
		SetElement(element);
    }
    
    protected TElement GetElement()
    {
		return element;
    }
    
    private void SetElement(TElement value)
    {
		element = value;
    }
    
    protected TValue ResolveHandler<TValue>(string name)	where TValue : FlaggedDisposable
    {
		return ResolveHandler<TValue>(name, name);
    }
    
    protected TValue ResolveHandler<TValue>(
    	string key, string factoryName)
    	where TValue : FlaggedDisposable
    {
		// The factory runs only when the key lookup yields null, and its result is returned but
		// not stored here, so each miss builds a new handler. An unknown factoryName throws
		// KeyNotFoundException, and a factory result of another type throws InvalidCastException.
		TValue handler = ResolveValue<TValue>(key);
		
		if (handler == null)
		{
			handler = (TValue)GetHandlerFactories()[factoryName](GetElement());
		}
		
		return handler;
    }
    
    private Dictionary<string, Func<TElement, FlaggedDisposable>> GetHandlerFactories()
    {
		// The factory table is built on first use and then reused.
		if (handlerFactories == null)
		{
			handlerFactories = CreateHandlerFactories();
		}
		
		return handlerFactories;
    }
    
    protected string GetClassName()
    {
		return GetElement().Href2.AnimVal;
    }
    
    public List<Element6> CollectElements(
    	List<NullableText> names)
    {
		var current = GetElement().FirstElementChild;
		// Finds the first child whose tag name is in names; only siblings after it are examined
		// afterwards.
		for (; current != null; current = current.NextElementSibling)
		{
			if (names.Contains(Accessors.GetContextValue(current).TagName))
			{
				break;
			}
		}
		
		if (current != null)
		{
			var result = new List<Element6>();
			
			result.Add(current);
			
			current = current.NextElementSibling;
			// Matches are gathered in document order, so the list always starts with the first
			// match found above.
			for (; current != null; current = current.NextElementSibling)
			{
				if (names.Contains(Accessors.GetContextValue(current).TagName))
				{
					result.Add(current);
				}
			}
			
			return result;
		}
		
		// With no match and no parent the result is null rather than an empty list.
		if (GetParentCollector() == null)
		{
			return null;
		}
		
		return GetParentCollector().CollectElements(names);
    }
}
