/*
 * Matches canvas nodes whose element has node type 1 and whose context axcw appears in items.
 */
using System;

internal sealed class ElementNodeFilter : ItemListBase<NullableText>
{
   public override bool Evaluate222(global::Canvas node)
   {
      if(node.GetElement().NodeType != 1)
         return false;
      return this.items.Contains(global::Accessors.GetContextValue(node.GetElement()).axcw);
   }


}
