/*
 * Builds a node tree from child components. Process pushes this node's geometry onto the converter
 * buffer and lets the subclass create the root. It then appends each child's processed result in
 * insertion order, and pops the geometry again even when a child throws.
 */
namespace DraneZo
{
  using System.Collections.Generic;

  internal abstract class CompositeNode2 : StyleHostBase
  {
    private ScalableShape settings;
    protected abstract CompositeNode4 CreateRootNode();
    private readonly List<Component3> children = new List<Component3>();

    /// <inheritdoc/>
    public override ElementGeometry GetGeometry()
    {
      if (settings == null)
      {
        settings = new ScalableShape();
      }

      return this.settings;
    }

    internal void SetSettings(ScalableShape value) => this.settings = value;

    /// <inheritdoc/>
    public override Node5 Process(ProcessingContext converter)
    {
      converter.GetBuffer().PushGeometry(this.GetGeometry());
      try
      {
        var element = this.CreateRootNode();

        foreach (var line in GetChildren())
        {
          var toLine = line.Process(converter);
          element.AddChild(toLine);
        }

        return element;
      }
      finally
      {
        // Runs on both normal return and exception, so each push is matched by exactly one pop.
        converter.GetBuffer().PopGeometry();
      }
    }

    internal void AddChild(Component3 newLine)
    {
      if (newLine == null)
      {
        return;
      }

      // Null is ignored, and the same component added twice appears twice.
      this.children.Add(newLine);
      newLine.SetParent(this);
    }

    internal List<Component3> GetChildren() => this.children;
  }
}
