/*
 * Walks an element tree recursively and applies fixed transforms by element type. Group containers
 * get one of three matrices. One matrix moves a group so that its first image lands at (149,139);
 * the other two are fixed. Text elements are flipped vertically with a 139 offset. Other
 * containers pass through, ResizableBox records its height in shared static state, and children
 * are always visited after their container. Non-container, non-text elements are left unchanged.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class TransformWalker
{
    private static float lastHeight;

    public static void ApplyAll(ICollection<Element4> elements)
    {
      // A null collection is ignored instead of throwing.
      if (elements == null)
        return;
      foreach (Element4 element in (IEnumerable<Element4>) elements)
        TransformWalker.Apply(element);
    }

    private static void Apply(Element4 element)
    {
      if (element is Container3)
      {
        if (element is GroupElement2)
        {
          // The Guard3.cyez check comes first. Only groups that fail it are tested for a leading
          // image, and a group with neither gets the flip-and-translate matrix.
          if (Guard3.cyez(element, typeof (GroupElement2)))
            ((GroupElement2) element).__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0.0f, 0.0f, 1f, 0.0f, 2f));
          else if (TransformWalker.FindFirstNode(element) != null)
            TransformWalker.ApplyImageOffset((GroupElement2) element);
          else
            ((GroupElement2) element).__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0.0f, 0.0f, -1f, 149f, 139f));
        }
        else if (element is ResizableBox)
          TransformWalker.lastHeight = ((ResizableBox) element).GetHeight();
        TransformWalker.ApplyChildren((Container3) element);
      }
      else
      {
        if (!(element is TextElement))
          return;
        TextElement text = element as TextElement;
        text.cifu(new TransformMatrix2(1f, 0.0f, 0.0f, -1f, 0.0f, 139f));
        text.cifr(text.__n62113db0f464700548065f01().cexy(text.cifq()));
      }
    }

    private static void ApplyImageOffset(GroupElement2 group)
    {
      ImageElement5 image = group[0] as ImageElement5;
      // Moves the group so that its first image's location lands at (149,139): an image at
      // (100,40) gives an offset of (49,99).
      float offsetX = 149f - image.GetLocation().X;
      float offsetY = 139f - image.GetLocation().Y;
      TransformMatrix2 matrix = new TransformMatrix2(1f, 0.0f, 0.0f, 1f, offsetX, offsetY);
      // Appending puts this translation after the group's existing transform.
      group.__n62113db0f464700548065f01().ceyc(matrix, MatrixOrder.Append);
    }

    private static void ApplyChildren(Container3 container)
    {
      for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); ++index)
        TransformWalker.Apply(container[index]);
    }

    public static Element4 FindFirstNode(Element4 element)
    {
      Element4 node = (Element4) null;
      // Returns the first child only when the element is a group and that child is an
      // ImageElement5; otherwise null.
      if (element is GroupElement2 && ((GroupElement2) element)[0] is ImageElement5)
        node = ((GroupElement2) element)[0];
      return node;
    }
}
