/// <summary>
/// Writes an element in content mode. WriteNode switches the writer with dqcq and, when kiq.cwji
/// finds the dhxw attribute, emits an opening string and then that attribute's value, passed
/// through dqaq().aixk().dqdr when dqaq().aixj() holds. Next comes an optional second attribute,
/// written with the dqbj flag cleared and then restored, followed by a closing string. Finish calls
/// dqcp. Both methods return false, and the class reports the Hyperlink flag, priority As, and true
/// from its other property.
/// </summary>
internal sealed class ElementWriter : zja
{
    public override bool WriteNode(ElementStore element, mxm writer)
    {
        writer.dqcq(ovs.Content);
        if (kiq.cwji(element, mge.mgx.dhxw))
        {
            writer.dqao().evnw(writer, StringDecoder.cnxq(-1297964412));
            if (writer.dqaq().aixj())
            {
                writer.dqao().evnw(writer, StringDecoder.cnxq(-1297964315), writer.dqaq().aixk()
                  .dqdr(kiq.cwjg(element, mge.mgx.dhxw)));
            }
            else
            {
                writer.dqao().evnw(writer, StringDecoder.cnxq(-1297964315), kiq.cwjg(element, mge.mgx.dhxw));
            }

            if (element.fvqg(StringDecoder.cnxq(-1297964398)))
            {
                bool previous = writer.dqbj();
                writer.dqbk(false);
                writer.dqao().evnw(writer, StringDecoder.cnxq(-1297964304), element.fvqa(StringDecoder.cnxq(-1297964398)));
                writer.dqbk(previous);
            }

            writer.dqao().evnw(writer, StringDecoder.cnxq(-1297772565));
        }

        return false;
    }

    public override bool Finish(ElementStore element, mxm writer)
    {
        writer.dqcp();

        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n894a8115b996afbe356ffb2e()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ura GetRequiredFlags()
    {
        return ura.Hyperlink;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ovr GetPriority()
    {
        return ovr.As;
    }
}
