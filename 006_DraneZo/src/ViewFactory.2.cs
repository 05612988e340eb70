/*
 * Builds the drawing object for a form node. Image items get a text view, node items are
 * dispatched on their parsed input type, list items become a list view of their option texts,
 * shape items get an outline, and any other node gets null. Every view receives the style from the
 * RenderContext2 given at construction, and list views also get font metrics from the injected
 * shape factory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ViewFactory
{
   private readonly RenderContext2 styling;

   private readonly IShapeFactory formFieldFactoryService;

   public ViewFactory(RenderContext2 styling, IShapeFactory formFieldFactoryService)
   {
      this.styling = styling;
      this.formFieldFactoryService = formFieldFactoryService;
   }

   public DrawingBase CreateView(AttributeContext xmlNode, RectangleF rect, ViewOptions formFieldsTree)
   {
      // The type checks run in order and the first match wins; callers must handle null for any
      // node type that is not matched.
      if (xmlNode is ImageItem)
      {
         return new TextView(this.styling.GetStyle(), xmlNode, rect, formFieldsTree);
      }

      NodeItem elem = xmlNode as NodeItem;
      if (elem != null)
      {
         return this.BuildNodeView(elem, rect, formFieldsTree);
      }

      ListItem structElem = xmlNode as ListItem;
      if (structElem != null)
      {
         return this.BuildListView(structElem, rect, formFieldsTree);
      }

      if (xmlNode is ShapeItem)
      {
         return new RectangleOutline(this.styling.GetStyle(), xmlNode, rect);
      }

      return null;
   }

   private ListView BuildListView(ListItem structElem, RectangleF rect, ViewOptions formFieldsTree)
   {
      // Metrics are built from the options' font size and font; the explicit cast throws
      // InvalidCastException if GetMetricsSource returns some other type.
      IFontMetrics metrics = this.formFieldFactoryService.CreateShape(formFieldsTree.GetFontSize(), formFieldsTree.GetFont(), ((LazyValue<IMetricsProvider3>)formFieldsTree.GetMetricsSource()).GetValue());
      ElementList2 options = structElem.GetElementsByTag(NodeKinds.Html.Tags.Option);
      List<string> value = new List<string>();
      int selected = -1;

      // Collects one trimmed string for each ListEntry option in document order, skipping other
      // items; entries whose first child is not a text node (node type 3) add an empty string,
      // which keeps the indexes aligned with the options.
      IEnumerator<AttributeContext> enumerator = options.GetEnumerator();
      try
      {
         while (enumerator.MoveNext())
         {
            ListEntry elem = enumerator.Current as ListEntry;
            if (elem != null)
            {
               if (elem.Selected)
               {
                  // This is the index the current entry is about to take, so when several entries
                  // are selected the last one wins.
                  selected = value.Count;
               }

               if (elem.FirstChild != null && elem.FirstChild.NodeType == 3)
               {
                  string text = elem.FirstChild.NodeValue ?? string.Empty;
                  value.Add(text.Trim());
               }
               else
               {
                  value.Add(string.Empty);
               }
            }
         }
      }
      finally
      {
         if (enumerator != null)
         {
            enumerator.Dispose();
         }
      }

      // An empty size is replaced by the widest and tallest option text, each at least one line
      // height, with 3.5 added to the width; for example, a line height of 12 and a widest text of
      // 40×14 give 43.5×14 at the same location.
      if (rect.Size.IsEmpty)
      {
         float num3 = metrics.GetLineHeight();
         float num4 = metrics.GetLineHeight();
         for (int index = 0; index < value.Count; index++)
         {
            string arg2 = value[index];
            SizeF sizeF = metrics.MeasureSize(arg2);
            if (sizeF.Width > num3)
            {
               num3 = sizeF.Width;
            }

            if (sizeF.Height > num4)
            {
               num4 = sizeF.Height;
            }
         }

         rect = new RectangleF(rect.Location, new SizeF(num3 + 3.5f, num4));
      }

      // With no selected option the first one is used, and an empty list keeps -1.
      if (selected == -1 && value.Count > 0)
      {
         selected = 0;
      }

      return new ListView(this.styling.GetStyle(), structElem, rect, selected, value, metrics);
   }

   private DrawingBase BuildNodeView(NodeItem elem, RectangleF rect, ViewOptions formFieldsTree)
   {
      NodeKind2 kind;
      // A type string that cannot be parsed throws ArgumentException with the type appended to the
      // message.
      if (!NodeKindParser.TryParse(elem.Type, out kind))
      {
         throw new ArgumentException(StringTable2.GetString2(2122012823) + elem.Type);
      }

      switch (kind)
      {
         case NodeKind2.Button:
            return new ButtonView(this.styling.GetStyle(), elem, rect);
         // Radio, submit and reset inputs are drawn as plain outlines.
         case NodeKind2.Radio:
         case NodeKind2.Submit:
         case NodeKind2.Reset:
            return new RectangleOutline(this.styling.GetStyle(), elem, rect);
         // All text-like input kinds share TextView, the only node view here that also receives
         // the view options.
         case NodeKind2.Text:
         case NodeKind2.Password:
         case NodeKind2.Email:
         case NodeKind2.Number:
         case NodeKind2.Search:
         case NodeKind2.Telephone:
         case NodeKind2.Url:
         case NodeKind2.Date:
         case NodeKind2.Time:
         case NodeKind2.Week:
            return new TextView(this.styling.GetStyle(), elem, rect, formFieldsTree);
         case NodeKind2.Checkbox:
            return new CheckView(this.styling.GetStyle(), elem, rect);
         // Any parsed kind without its own case gets null, the same result CreateView gives for an
         // unmatched node type.
         default:
            return null;
      }
   }
}
