/*
 * Lazy walks over the DOM tree: one climbs parent links, and three go depth-first in pre-order
 * using an explicit stack. The depth-first variants differ only in whether the start node is
 * yielded and whether exclude elements are pruned together with their subtrees.
 */
using System.Collections.Generic;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.Inline;

internal sealed partial class DomHelper
{
   #region Public Methods and Operators

   /// <summary>
   /// Begins at the parent, so the node itself is never yielded.
   /// </summary>
   internal static IEnumerable<Node> AncestorIterator(Node node)
   {
      while ((node = node.ParentNode) != null)
      {
         yield return node;
      }
   }

   internal static IEnumerable<Node> DescendantIterator(Node root)
   {
      var stack = new Stack<Node>();
      stack.Push(root);
      while (stack.Count > 0)
      {
         Node current = stack.Pop();
         yield return current;
         int index = current.ChildNodes.Length;
         // Pushing the last child first makes children pop in document order: A, B, C are pushed
         // as C, B, A, and A pops next.
         while (index > 0)
         {
            stack.Push(current.ChildNodes[--index]);
         }
      }
   }

   internal static IEnumerable<Node> DescendantIteratorSkippingExcludes(Node root)
   {
      var stack = new Stack<Node>();
      stack.Push(root);
      while (stack.Count > 0)
      {
         Node current = stack.Pop();
         // Skipping before the push drops the whole excluded subtree; an exclude root yields
         // nothing.
         if (current is InlineXbrlExcludeElement)
         {
            continue;
         }
         if (!object.ReferenceEquals(current, root))
         {
            yield return current;
         }
         int index = current.ChildNodes.Length;
         while (index > 0)
         {
            stack.Push(current.ChildNodes[--index]);
         }
      }
   }

   internal static IEnumerable<Node> DescendantIteratorExcludingRoot(Node root)
   {
      var stack = new Stack<Node>();
      stack.Push(root);
      while (stack.Count > 0)
      {
         Node current = stack.Pop();
         if (!object.ReferenceEquals(current, root))
         {
            yield return current;
         }
         int index = current.ChildNodes.Length;
         while (index > 0)
         {
            stack.Push(current.ChildNodes[--index]);
         }
      }
   }

   #endregion Public Methods and Operators
}
