/// <summary>
/// Maps an element to the Node3 subclass that writes it, or to null when no node is wanted. First a
/// flag on the element's user data is checked. Then the context value axcw is compared, in order,
/// against groups of ActionKeys constants, and the first branch that matches decides the result.
/// Some node types take the element itself and the rest take only the writer, parent and
/// annotation. Callers must handle null, which comes back for several explicit keys and for any
/// value not listed.
/// </summary>
internal sealed class ControlFactory
{
    internal static Node3 Create(Element6 element, RenderContext4 writer, Node3 parent, PageOverlay annot)
    {
        // This flag check runs before the key lookup, so a flagged element always gets an
        // SvgSerializer, whatever its axcw value.
        if (Node4.NodeAccess.GetUserData(element).HasFlag(Node4.NodeMutationEvents.EventCount))
        {
            return new SvgSerializer(writer, parent, annot);
        }

        // Every branch below compares against this one value, so each check reads the same context
        // and does not fetch it again.
        NullableText filter = Accessors.GetContextValue(element).axcw;

        // If two keys ever compared equal, only the earlier branch would be reached, so moving a
        // key between groups changes which node it gets.
        if (Config2.ActionKeys.ActionKey022.Equals(filter) ||
            (Config2.ActionKeys.ActionKey024.Equals(filter) ||
            Config2.ActionKeys.ActionKey091.Equals(filter)))
        {
            return new GroupElement(writer, parent, annot);
        }

        // These fourteen keys share MarkupNodeWriter. The ajap key further down also maps to it.
        if (Config2.ActionKeys.aixy.Equals(filter) ||
            Config2.ActionKeys.aixm.Equals(filter) ||
            Config2.ActionKeys.aixp.Equals(filter) ||
            Config2.ActionKeys.ActionKey124.Equals(filter) ||
            Config2.ActionKeys.ActionKey034.Equals(filter) ||
            Config2.ActionKeys.ActionKey103.Equals(filter) ||
            Config2.ActionKeys.ActionKey033.Equals(filter) ||
            Config2.ActionKeys.ActionKey032.Equals(filter) ||
            Config2.ActionKeys.aixx.Equals(filter) ||
            Config2.ActionKeys.ActionKey019.Equals(filter) ||
            Config2.ActionKeys.ActionKey104.Equals(filter) ||
            Config2.ActionKeys.ActionKey035.Equals(filter) ||
            Config2.ActionKeys.ActionKey011.Equals(filter) ||
            Config2.ActionKeys.ActionKey010.Equals(filter))
        {
            return new MarkupNodeWriter(writer, parent, annot);
        }

        // Twenty-five keys map to XmlElementNode.
        if (Config2.ActionKeys.ActionKey054.Equals(filter) ||
            Config2.ActionKeys.aizn.Equals(filter) ||
            Config2.ActionKeys.aizo.Equals(filter) ||
            Config2.ActionKeys.aiys.Equals(filter) ||
            Config2.ActionKeys.ActionKey068.Equals(filter) ||
            Config2.ActionKeys.ActionKey043.Equals(filter) ||
            Config2.ActionKeys.ActionKey037.Equals(filter) ||
            Config2.ActionKeys.ActionKey111.Equals(filter) ||
            Config2.ActionKeys.aize.Equals(filter) ||
            Config2.ActionKeys.aizs.Equals(filter) ||
            Config2.ActionKeys.ActionKey050.Equals(filter) ||
            Config2.ActionKeys.aizh.Equals(filter) ||
            Config2.ActionKeys.ActionKey042.Equals(filter) ||
            Config2.ActionKeys.ActionKey040.Equals(filter) ||
            Config2.ActionKeys.aiza.Equals(filter) ||
            Config2.ActionKeys.ActionKey039.Equals(filter) ||
            Config2.ActionKeys.ActionKey064.Equals(filter) ||
            Config2.ActionKeys.ActionKey135.Equals(filter) ||
            Config2.ActionKeys.ActionKey038.Equals(filter) ||
            Config2.ActionKeys.aizc.Equals(filter) ||
            Config2.ActionKeys.aizd.Equals(filter) ||
            Config2.ActionKeys.ActionKey046.Equals(filter) ||
            Config2.ActionKeys.ActionKey136.Equals(filter) ||
            Config2.ActionKeys.aizg.Equals(filter) ||
            Config2.ActionKeys.ActionKey048.Equals(filter))
        {
            return new XmlElementNode(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey069.Equals(filter))
        {
            // SimpleNodeWriter is one of the types that receives the element itself, as are
            // StyledElement, StatusMessageNode and ElementWriter2.
            return new SimpleNodeWriter(element, writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey036.Equals(filter))
        {
            return new MarkupNode2(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey028.Equals(filter))
        {
            return new CompositeNodeWriter(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey030.Equals(filter))
        {
            return new SvgSerializer(writer, parent, annot);
        }

        // A null result for this key and for ajak, ActionKey084 and ajal is explicit. It is the
        // same result as an unlisted value, but these keys are named on purpose.
        if (Config2.ActionKeys.ActionKey031.Equals(filter))
        {
            return null;
        }

        if (Config2.ActionKeys.ActionKey029.Equals(filter) ||
            Config2.ActionKeys.ActionKey026.Equals(filter) ||
            Config2.ActionKeys.ActionKey027.Equals(filter))
        {
            return new StyledElement(element, writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey013.Equals(filter) ||
            Config2.ActionKeys.ActionKey014.Equals(filter) ||
            Config2.ActionKeys.aixs.Equals(filter) ||
            Config2.ActionKeys.aixt.Equals(filter) ||
            Config2.ActionKeys.ActionKey017.Equals(filter) ||
            Config2.ActionKeys.ActionKey018.Equals(filter))
        {
            return new StatusMessageNode(element, writer, parent, annot);
        }

        if (Config2.ActionKeys.ajap.Equals(filter))
        {
            return new MarkupNodeWriter(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey080.Equals(filter))
        {
            return new XmlNodeElement(writer, parent, annot);
        }

        if (Config2.ActionKeys.ajag.Equals(filter))
        {
            return new SpacerControl(writer, parent, annot);
        }

        if (Config2.ActionKeys.ajak.Equals(filter))
        {
            return null;
        }

        if (Config2.ActionKeys.ActionKey084.Equals(filter))
        {
            return null;
        }

        if (Config2.ActionKeys.ajal.Equals(filter))
        {
            return null;
        }

        if (Config2.ActionKeys.ajam.Equals(filter))
        {
            return new MarkupElement(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey089.Equals(filter))
        {
            return new ElementWriter2(element, writer, parent, annot);
        }

        if (Config2.ActionKeys.ajan.Equals(filter))
        {
            return new ImportNode(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey025.Equals(filter))
        {
            return new ReportingSerializerNode(writer, parent, annot);
        }

        if (Config2.ActionKeys.ActionKey047.Equals(filter))
        {
            return new SectionRenderer(writer, parent, annot);
        }

        // Any value that matched no branch ends here with null.
        return null;
    }
}
