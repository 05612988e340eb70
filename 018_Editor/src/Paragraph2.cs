/*
 * Models a paragraph that accepts only flow content and refuses paragraphs, headings, breaks and
 * container types nested inside it.
 */
using System;
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed class Paragraph2 : SectioningElementBase {
  public override string TagName { get { return Resources.Strings.TagNames.Paragraph; } }

  public override ElementCategory Category { get { return ElementCategory.Flow; } }

  /// <summary>
  /// Null throws ArgumentNullException before any category check.
  /// </summary>
  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
        throw new ArgumentNullException(Resources.Strings.Exceptions.ParagraphAppendParam);
    }

    HtmlNode node = data as HtmlNode;
    // The child's category must include Flow first; the type list below is checked only after
    // that.
    if ((node.Category & ElementCategory.Flow) != ElementCategory.Flow) {
        string message = string.Format(Resources.Strings.Exceptions.ParagraphAppendInvalidCategory,
            Resources.Strings.Words.Flow, Resources.Strings.TagNames.Paragraph.ToUpperInvariant(), node.TagName.ToUpperInvariant(), node.Category);

        throw new ArgumentException(message, Resources.Strings.ParamNames.Paragraph);
    }

    Type dataType = data.GetType();
    // Types are compared by exact runtime type, so a subclass of a listed type passes this check.
    if (dataType == typeof(Paragraph2) || dataType == typeof(ElementContainer) || dataType == typeof(HeadingElement) ||
        dataType == typeof(LineBreak) || dataType == typeof(WbrElement) || dataType == typeof(ParagraphElement) ||
        dataType == typeof(ContainerElement2) || dataType == typeof(FlowContainer)) {
        throw new ArgumentException(string.Format(Resources.Strings.Exceptions.ParagraphNestedElement, node.TagName), Resources.Strings.ParamNames.ParagraphChild);
    }
  }

  public override HtmlNode Clone() {
    Paragraph2 clone = new Paragraph2();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
