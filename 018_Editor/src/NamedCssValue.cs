/*
 * Abstract node whose value is a text string stored by subclasses, which also decide validity
 * through IsValid. Serialization hands the node to MarkupWriter together with the options'
 * minified flag.
 */
using System;
using System.IO;

internal abstract class NamedCssValue : 
                             NodeWrapper, 
                             IEquatable<NamedCssValue>
                             {

    protected string textValue;

    public abstract bool IsValid();

    internal NamedCssValue
               (
               TreeNode<NodeWrapper> pool
               )

               : base(pool)
                {
                }

    public string GetText()
    {
      return this.textValue;
    }

    public override string Serialize(ISerializationOptions writingMode)
    {
      return MarkupWriter.SerializeNode(this, writingMode.IsMinified()).ToString();
    }

    public override void SerializeTo(ISerializationOptions writingMode, TextWriter writer)
    {
      MarkupWriter.WriteNode(this, writingMode.IsMinified(), writer);
    }

    public bool Equals(NamedCssValue other)
    {
      // Equality needs the same runtime type and text that matches ordinally while ignoring case.
      // For example, two instances of one subclass holding "Red" and "red" compare equal.
      if (other == null || this.GetType() != other.GetType())
        return false;

      return string.Equals(this.textValue, other.textValue, StringComparison.OrdinalIgnoreCase);
    }
}
