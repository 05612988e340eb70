/*
 * Resolves two style properties that name elements by id into handles. Each method reads a
 * primitive CSS value from the style context and, when its primitive type is 22, drops the first
 * character of the string and looks the rest up as an element id in the style. It returns a
 * FilterHandle or ElementHandle when the element has the expected type, otherwise null. The
 * constructor only stores the session and context, and Dispose does nothing.
 */
using System;

internal sealed partial class ObjectReferenceResolver : ICancellableRunner, IDisposable
{
  private IRenderContext3 styleContext;
  private IRenderingSession session;

  public ObjectReferenceResolver(IRenderingSession main, IRenderContext3 context)
  {
    styleContext = context;
    session = main;
  }

  public void Dispose()
  {
  }

  private FilterHandle ResolveFilter()
  {
    PrimitiveValue value = (PrimitiveValue)styleContext.GetCssStyle().GetPropertyValue(StringTable5.Lookup(-844736820));
    if (value.PrimitiveType == 22)
    {
      string key = value.GetStringValue();
      FilterElement filter = styleContext.GetStyle().GetElementById(key.Substring(1)) as FilterElement;
      if (filter != null)
      {
        return new FilterHandle(filter);
      }
    }

    return null;
  }

  private ElementHandle ResolveElement()
  {
    PrimitiveValue value =
        (PrimitiveValue)styleContext.GetCssStyle().GetPropertyValue(StringTable5.Lookup(-844711913));

    if (value.PrimitiveType == 22)
    {
      string key = value.GetStringValue();
      ElementKind48 element =
          styleContext.GetStyle().GetElementById(key.Substring(1)) as ElementKind48;
      if (element != null)
      {
        return new ElementHandle(element);
      }
    }

    return null;
  }
}
