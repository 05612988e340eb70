/*
 * Gives TransformerBase Element-typed entry points; the untyped object override always throws, so
 * callers must use the Element overload or CreateElement.
 */
using System;

internal sealed class ElementTransformer : TransformerBase {
    public override object Transform(
      object a) {
      throw new ArgumentException(StringTable.GetString(-702260531));
    }

    public Element Transform(Element a) {
      // Calling base skips the throwing override; a null result passes the cast, a non-Element
      // result throws InvalidCastException.
      Element element = (Element) base.Transform((object) a);
      return element;
    }

    public Element CreateElement() {
      return (Element) base.CreateObject();
    }

    public override string ToString() {
      return StringTable.GetString(-702260567);
    }
  }
