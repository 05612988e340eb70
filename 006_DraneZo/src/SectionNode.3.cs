/*
 * Builds a section element that keeps its children sorted by key and keeps a keyed set of entries.
 * AddChild files Declarations under their key. It also places each Member into a named Group2 held
 * in the shared erkk().ckbl() dictionary. CreateEntry adds or replaces entries. WriteTo writes the
 * header flag, a space-separated type list and the entry block, then writes every child in key
 * order, so SetHeader, AddChild and CreateEntry must run before it.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class SectionNode : Element2
{
    private bool hasHeader;
    private string headerText;
    /// <summary>
    /// Keyed by enuj() for declarations and amyg() for groups; SortedList.Add throws on a repeated
    /// key.
    /// </summary>
    private readonly SortedList children = new SortedList();
    private readonly EntryList<Entry> entries = new EntryList<Entry>();

    internal SectionNode(ElementContext parent) : base(parent)
    {
    }

    public override void WriteTo(ElementWriter xmlStream)
    {
        xmlStream.entr(this);
        xmlStream.gkfp();
        if (hasHeader)
        {
            xmlStream.gkfr("", 2);
        }

        xmlStream.gkfr("", BuildTypeList());
        WriteBlock(
          xmlStream,
          "");
        xmlStream.gkfq();

        // Children are written only after ents is called, in ascending key order.
        xmlStream.ents();

        foreach (Element2 current in children.GetValueList())
        {
            current.WriteTo(xmlStream);
        }
    }

    internal void WriteBlock(ISectionWriter xmlStream, string elementName)
    {
        if (entries.Count == 0)
        {
            // With no entries nothing is written, not even the elementName block.
            return;
        }

        xmlStream.gkfl(elementName);
        xmlStream.gkfp();
        xmlStream.gkfl("");
        xmlStream.gkfp();
        foreach (Entry current in entries.Values)
        {
            xmlStream.gkfr(
                string.Format("", current.erko()),
                current.erkm());
        }

        // Each gkfq closes one of the two gkfp calls above.
        xmlStream.gkfq();
        xmlStream.gkfq();
    }

    public void SetHeader(Header2 header)
    {
        hasHeader = true;
        headerText = header.erkm();
    }

    public void AddChild(Element2 processingEntity)
    {
        Declaration oleRootProcessingEntity = processingEntity as Declaration;
        if (oleRootProcessingEntity != null)
        {
            Member olePackage = processingEntity as Member;
            if (olePackage != null)
            {
                // The group name is cwju().Name, or erkl().ToString() when that name is null or
                // empty.
                string name = string.IsNullOrEmpty(olePackage.cwju().Name)
                  ? olePackage.erkl().ToString()
                  : olePackage.cwju().Name;

                Group2 externalOLEProcessing;
                // A group is created once per name and added as a child through the Group2 branch
                // below; later Members with that name join the existing group.
                if (!erkk().ckbl().ContainsKey(name))
                {
                    externalOLEProcessing = new Group2(erkk(), name);
                    erkk().ckbl()[name] = externalOLEProcessing;
                    AddChild(externalOLEProcessing);
                }

                erkk().ckbl()[name].amyi(olePackage);
            }

            oleRootProcessingEntity.enun().gkcs(oleRootProcessingEntity);
            // A repeated key throws only after enun().gkcs has already run for this declaration.
            if (children.ContainsKey(oleRootProcessingEntity.enuj()))
            {
                throw new ArgumentException("");
            }

            children.Add(oleRootProcessingEntity.enuj(), processingEntity);
        }
        else
        {
            // An element that is neither a Declaration nor a Group2 is ignored.
            Group2 externalOLEProcessing = processingEntity as Group2;
            if (externalOLEProcessing != null)
            {
                children.Add(externalOLEProcessing.amyg(), processingEntity);
            }
        }
    }

    private string BuildTypeList()
    {
        StringBuilder stringBuilder = new StringBuilder("");
        // With children "a" and "b" and header "h", the text before the final literal is "a b h ".
        foreach (Element2 current in children.GetValueList())
        {
            stringBuilder.Append(current.erkm());
            stringBuilder.Append(' ');
        }

        if (hasHeader)
        {
            stringBuilder.Append(headerText);
            stringBuilder.Append(' ');
        }

        stringBuilder.Append("");
        return stringBuilder.ToString();
    }

    internal Entry CreateEntry(ITextMetrics cont)
    {
        Entry entry = erkh.ckbb().bcgo(cont.GetFont(), cont.__n93f775d9311eccc266068390(), true, erkk().ckba().bikw());
        // A repeated key replaces the stored entry, so the newest one wins and is returned.
        if (entries.ContainsKey(entry.erko()))
        {
            entries[entry.erko()] = entry;
        }
        else
        {
            entries.Add(entry.erko(), entry);
        }

        return entry;
    }
}
