/*
 * Maps canvas filters to printers in one shared registry and, for a given canvas, returns every
 * printer whose filter matches. Filters are built from element-type checks, name lists, root and
 * unit tests combined with And and Not, so several printers can match one canvas.
 */
using System.Collections.Generic;

internal sealed class RuleRegistry2
{
    /// <summary>
    /// Created lazily by GetInstance with double-checked locking on syncRoot, so concurrent first
    /// calls build only one registry.
    /// </summary>
    private static RuleRegistry2 instance;

    /// <summary>
    /// Keyed by filter instance; FindHandlers scans every entry rather than looking keys up.
    /// </summary>
    private readonly Dictionary<BoolExpression<Canvas>, IPrinter> handlers;

    private RuleRegistry2()
    {
      handlers = new Dictionary<BoolExpression<Canvas>, IPrinter>();

      handlers.Add(new HiddenSegmentFilter(), new NodeResolver4());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey119 }), new TransformFactory3());
      // These two entries split ActionKey119 elements by the same name list. A name in the list
      // selects SvgImageMapper, while a non-root element with a name outside it selects
      // GradientFactory2. The plain ActionKey119 entry above also matches both cases.
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey119 }).And(new NameListFilter(new List<string> { StringDecoder2.GetString(1580391376) })), new SvgImageMapper());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey119 }).And(new RootElementFilter().Not()).And(new NameListFilter(new List<string> { StringDecoder2.GetString(1580391376) }).Not()), new GradientFactory2());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey185 }).And(new PrimaryContentFilter()), new PrimaryContentPrinter());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey185 }).And(new SecondaryContentFilter()), new SecondaryContentPrinter());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey197 }).And(new NameListFilter(new List<string> { StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580719866) })), new NamedContentPrinter());

      // The selector casts the canvas element to ClipPathElement, so it throws
      // InvalidCastException if evaluated on another element type.
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey145 })
        .And(new UnitsFilter(canvas => ((ClipPathElement)canvas.GetElement()).ClipPathUnits.AnimVal, 2)), new ShapeTransformer());

      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey180 })
        .And(new UnitsFilter(canvas => ((SvgMarkerElement)canvas.GetElement()).MarkerUnits.AnimVal, 2)), new ShapeFactory4());

      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey180 }).And(new NameListFilter(new List<string> { StringDecoder2.GetString(1580391376) })), new MarkerRenderer2());
      handlers.Add(new ElementNodeFilter(new NullableText[] { Config2.ActionKeys.ActionKey180 }).And(new NameListFilter(new List<string> { StringDecoder2.GetString(1580391264), StringDecoder2.GetString(1580391285) })), new ReferenceOffsetResolver());
    }

    private static readonly object syncRoot = new();

    internal static RuleRegistry2 GetInstance()
    {
      if (instance == null)
      {
        lock (syncRoot)
        {
          if (instance == null)
            instance = new RuleRegistry2();
        }
      }
      return instance;
    }

    /// <summary>
    /// Returns a new list on each call. The list is empty when no filter matches, and its order
    /// follows the dictionary's enumeration order.
    /// </summary>
    internal List<IPrinter> FindHandlers(Canvas canvas)
    {
      KeyValuePair<BoolExpression<Canvas>, IPrinter> current = new();
      List<IPrinter> result = new();

      foreach (KeyValuePair<BoolExpression<Canvas>, IPrinter> pair in handlers)
      {
        current = pair;

        if (!current.Key.Evaluate222(canvas))
          continue;

        result.Add(current.Value);
      }
      return result;
    }
}
