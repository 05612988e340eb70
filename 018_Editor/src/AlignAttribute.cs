/*
 * Models an element that carries a left, right or center alignment. The alignment is stored as an
 * enum and kept in sync with the align attribute. FromAttributes parses the align value into the
 * enum and copies every other attribute. WriteMarkup turns the enum back into text just before
 * serialization. The element accepts no children or comments, so Append and AppendComment always
 * throw.
 */
using System;
using System.ComponentModel;
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed class AlignAttribute : Element3 {
  public enum TableAlign : byte {
    Left   = 0,
    Right  = 1,
    Center = 2
  }

  /// <summary>
  /// Defaults to Left, the enum's zero value, which is also what a missing or unrecognised align
  /// value maps to.
  /// </summary>
  private TableAlign align;

  public TableAlign GetAlign() {
    return this.align;
  }

  public void SetAlign(TableAlign value) {
    // Rejects values outside the three named members, such as a cast (TableAlign)7, because
    // MapAlignValueToString could not turn them into text.
    if (!Enum.IsDefined(typeof(TableAlign), value)) {
      throw new InvalidEnumArgumentException(Resources.Strings.AttributeNames.Span, (int)value, value.GetType());
    }
    this.align = value;
  }

  private string MapAlignValueToString() {
    switch (this.align) {
      case TableAlign.Left:
        return Resources.Strings.Values.Left;
      case TableAlign.Right:
        return Resources.Strings.Values.Right;
      case TableAlign.Center:
        return Resources.Strings.Values.Center;
      default:
        throw new InvalidEnumArgumentException();
    }
  }

  public override string TagName { get { return Resources.Strings.TagNames.Table; } }

  public override ElementCategory Category { get { return ElementCategory.Flow; } }

  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
      throw new ArgumentNullException(Resources.Strings.Exceptions.TableData);
    }
  }

  public override bool AllowsChildren { get { return false; } }

  public override Element3 AppendComment(string data) {
    throw new InvalidOperationException(Resources.Strings.Exceptions.TableDataChange);
  }

  public override Element3 Append(string data) {
    throw new InvalidOperationException(Resources.Strings.Exceptions.TableDataChange);
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
    // Left is the default and is written only when an align attribute already exists, so an
    // earlier value is replaced.
    if (this.align != TableAlign.Left ||
        !StringHelpers.IsBlank(this.GetAttributes().GetAttributeValue(Resources.Strings.AttributeNames.Align))) {
      this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Align, this.MapAlignValueToString());
    }
  }

  public override HtmlNode Clone() {
    AlignAttribute clone = new AlignAttribute();
    clone.align = this.align;

    // The align attribute is left out here because WriteMarkup rebuilds it from the copied enum
    // field.
    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(),
                 new string[] { Resources.Strings.AttributeNames.Align });

    return clone;
  }

  internal static AlignAttribute FromAttributes(AttributeCollection value) {
    AlignAttribute result = new AlignAttribute();

    // An empty collection leaves the default Left and copies nothing.
    if (CollectionHelpers.IsEmpty<INamedValue>(value)) {
      return result;
    }

    result.align = MapStringValueToAlign(value.GetAttributeValue(Resources.Strings.AttributeNames.Align));
    AttributeCollection.CopyAttributesExcept(value, result.GetAttributes(), new string[] { Resources.Strings.AttributeNames.Align });

    return result;
  }

  /// <summary>
  /// Matching ignores case, so a value that differs from the right or center resource string only
  /// in case still matches. A blank, missing or unknown value falls back to Left.
  /// </summary>
  private static TableAlign MapStringValueToAlign(string value) {

    if (StringHelpers.IsBlank(value)) {
      return TableAlign.Left;
    }
    if (value.Equals(Resources.Strings.Values.Right, StringComparison.OrdinalIgnoreCase)) {
      return TableAlign.Right;
    }
    if (value.Equals(Resources.Strings.Values.Center, StringComparison.OrdinalIgnoreCase)) {
      return TableAlign.Center;
    }
    return TableAlign.Left;
  }
}
