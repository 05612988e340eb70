/*
 * Holds a link, a content page and bounds for one shape, and writes its annotation data as
 * attributes on a ContentWriter. GetRules exposes the content page and link as two ChildNode2
 * entries, and GetSheets always returns an empty array. WriteAnnotationDetails writes nothing
 * unless both link and content page are set. When they are, it builds and appends a details
 * element from the link target text and link kind, then adds one more attribute taken from the
 * target to the outer writer.
 */
using System;
using System.Collections;
using System.Drawing;


internal sealed class ShapeItem2 : IStyleCatalog
{

    public ShapeItem2()
        : base()
    {
    }

    public LinkData GetLink()
    {
        return (this.link);
    }

    public void SetLink(LinkData value)
    {
        this.link = value;
    }

    public NameValuePair2[] GetSheets()
    {
        return (new NameValuePair2[((int) 0)]);
    }

    public ChildNode2[] GetRules()
    {
        ArrayList rules = new ArrayList();
        rules.Add(new ChildNode2(StringTable5.Lookup(-844726056), (IStyleCatalog) (this.contentPage)));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844728473), StringTable5.Lookup(-844726038), (IStyleCatalog) (this.link), StringTable5.Lookup(-844728449)));
        return ((ChildNode2[]) (rules.ToArray(typeof(ChildNode2))));
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return (this.bounds);
    }

    public void SetBounds(System.Drawing.RectangleF value)
    {
        this.bounds = value;
    }

    public LabelSet GetContentPage()
    {
        return (this.contentPage);
    }

    public void SetContentPage(LabelSet value)
    {
        this.contentPage = value;
    }

    internal static void AddLinkTargets(ContentWriter writer, string target)
    {
        // Each value starts a fixed number of characters after the start of the marker match, 6
        // here and 7 below. It runs to the next terminator string or to the end of the string, so
        // a marker at index 4 puts the value start at 10.
        int index = target.IndexOf(StringTable5.Lookup(-844735887));
        if (index != -1)
        {
            XmlAttribute2 first = new XmlAttribute2(StringTable5.Lookup(-844726018));
            writer.bmmb(first);
            string rest = target.Substring(index + 6);
            // When nothing follows the marker, the attribute is still added but fbvr is never
            // called for it.
            if (rest.Length > 0)
            {
                int end = rest.IndexOf(StringTable5.Lookup(-844749501));
                if (end != -1)
                {
                    first.fbvr(rest.Substring(0, end));
                }
                else
                {
                    first.fbvr(rest);
                }
            }
        }
        index = target.IndexOf(StringTable5.Lookup(-844735996));
        if (index != -1)
        {
            XmlAttribute2 second = new XmlAttribute2(StringTable5.Lookup(-844726134));
            writer.bmmb(second);
            string rest2 = target.Substring(index + 7);
            if (rest2.Length > 0)
            {
                int end2 = rest2.IndexOf(StringTable5.Lookup(-844749501));
                if (end2 != -1)
                {
                    second.fbvr(rest2.Substring(0, end2));
                }
                else
                {
                    second.fbvr(rest2);
                }
            }
        }
    }

    private static string GetLinkKind(string value)
    {
        // The checks run in order and the first matching group decides the result. A value that
        // matches none gets the last fallback string.
        if ((value.IndexOf(StringTable5.Lookup(-844750396)) != -1) || (value.IndexOf(StringTable5.Lookup(-844726107)) != -1) || (value.IndexOf(StringTable5.Lookup(-844726103)) != -1) || (value.IndexOf(StringTable5.Lookup(-844726082)) != -1))
        {
            return StringTable5.Lookup(-844749129);
        }
        if ((value.IndexOf(StringTable5.Lookup(-844725950)) != -1) || (value.IndexOf(StringTable5.Lookup(-844750365)) != -1))
        {
            return StringTable5.Lookup(-844749150);
        }
        if (value.IndexOf(StringTable5.Lookup(-844750529)) != -1)
        {
            return StringTable5.Lookup(-844749156);
        }
        if (value.IndexOf(StringTable5.Lookup(-844750370)) != -1)
        {
            return StringTable5.Lookup(-844749124);
        }
        return StringTable5.Lookup(-844740210);
    }

    internal void WriteAnnotationDetails(ContentWriter writer, DocumentContext3 context)
    {
        ContentWriter details = new ContentWriter(StringTable5.Lookup(-844725929));
        // Both link and contentPage must be non-null, or nothing is written at all.
        if ((this.link != null))
        {
            if ((this.contentPage != null))
            {
                if ((this.link.awhl() != null))
                {
                    AddLinkTargets(details, this.link.awhl());
                }
                if (((this.link.awhh() != null) && (this.link.awhh().gfue() != null)))
                {
                    // Formats the link kind from awhh().gfue() together with the content page code
                    // into one attribute value.
                    details.bmmb(new XmlAttribute2(StringTable5.Lookup(-844728649), string.Format(StringTable5.Lookup(-844725920), GetLinkKind(this.link.awhh().gfue()), this.contentPage.GetCode())));
                }
                writer.bmmc(details);
                // This attribute goes on the outer writer after details is appended, and its value
                // starts 8 characters past its marker.
                if ((this.link.awhl() != null))
                {
                    int index = this.link.awhl().IndexOf(StringTable5.Lookup(-844735904));
                    if (index != -1)
                    {
                        XmlAttribute2 target = new XmlAttribute2(StringTable5.Lookup(-844738407));
                        writer.bmmb(target);
                        string rest = this.link.awhl().Substring((int)(index + 8));
                        if (rest.Length > 0)
                        {
                            index = rest.IndexOf(StringTable5.Lookup(-844749501));
                            if (index != -1)
                            {
                                target.fbvr(rest.Substring(0, (int)index));
                            }
                            else
                            {
                                target.fbvr(rest);
                            }
                        }
                    }
                }
            }
        }
    }

    private LabelSet contentPage;
    private LinkData link;
    /// <summary>
    /// Stays RectangleF.Empty until SetBounds is called.
    /// </summary>
    private RectangleF bounds = RectangleF.Empty;
}
