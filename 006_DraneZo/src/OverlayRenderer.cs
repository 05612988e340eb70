/*
 * Loads an element from XML with border, appearance, margin, extras and assist children. When
 * drawing, it attaches an action to an annotation builder, adds the builder to the target and lets
 * the appearance child draw. Drawing happens only when the presence field is Visible or Inactive
 * and a looked-up attribute, if present, is neither Hidden nor Inactive.
 */
using System.Drawing;
using System.Xml;

internal sealed class OverlayRenderer : MeasurableElement
{
    private FormEnumParsers.PresenceState presence;

    internal override void Load(IXmlLoadContext context, XmlNode node)
    {
        // The child loader receives the tag names it accepts. The base Load runs only after the
        // children are loaded.
        var loader = new ChildElementLoader(new[]
        {
            BorderElement.GetTagName(), AppearanceElement.GetTagName(), MarginElement.GetTagName(),
            ExtrasElement.GetTagName(), AssistElement.GetTagName()
        }, this);
        loader.Load(context, node, this);
        base.Load(context, node);
    }

    internal override ElementFactory2 Clone()
    {
        return new OverlayRenderer();
    }

    internal static string GetCaption()
    {
        return StringTable2.GetString2(2122273542);
    }

    internal override string GetLabel()
    {
        return GetCaption();
    }

    internal void DrawOverlay(IAnnotationTarget target, PointF location, SizeF size, AnnotationBuilder builder,
                              ActionType actionType)
    {
        if (this.presence != FormEnumParsers.PresenceState.Visible &&
            this.presence != FormEnumParsers.PresenceState.Inactive)
        {
            return;
        }

        // A missing attribute leaves drawing enabled. An attribute reading Hidden or Inactive
        // stops drawing even though the presence field passed.
        var attribute = this.FindAttribute(StringTable2.GetString2(2121604622));
        if (attribute != null)
        {
            if ((FormEnumParsers.PresenceState) attribute.GetEnumIndex() == FormEnumParsers.PresenceState.Hidden ||
                (FormEnumParsers.PresenceState) attribute.GetEnumIndex() == FormEnumParsers.PresenceState.Inactive)
            {
                return;
            }
        }

        // An action child that holds an action takes priority. Otherwise the caller's action type
        // is used, and ActionType.Default when that is null.
        var action = this.FindChild(ActionElement.GetTagName()) as ActionElement;
        if (action != null && action.HasAction())
        {
            builder.SetAction(new ActionReference(action.GetAction()));
        }
        else
        {
            builder.SetAction(actionType != null
                                  ? new ActionReference(actionType)
                                  : new ActionReference(ActionType.Default));
        }

        // The builder is added to the target before the appearance draws into it. Without an
        // appearance child, only the builder carrying the action is added.
        target.Add(builder);
        var appearance = this.FindChild(AppearanceElement.GetTagName()) as AppearanceElement;
        if (appearance != null)
        {
            appearance.Draw(target, location, size, builder);
        }
    }

    internal override string[] GetRequiredNames()
    {
        return new[] {ActionElement.GetTagName(), EventElement.GetTagName()};
    }
}
