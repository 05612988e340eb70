/*
 * Defines a form-field element whose properties live in a keyed attribute table. The constructor
 * fills the table with defaults, and typed getters look entries up by resource key and cast the
 * stored object. Sizing and drawing go through an ElementLayout that the element owns: changes to
 * content or size call layout.famh and then read the size from layout.famj, and Draw passes the
 * graphics target to the layout. The displayed text comes from an nyu node, taken either from the
 * children or from a FieldValueStore keyed by dzvc(), with a uvb child as fallback. Nodes passed
 * to Register are refreshed after each text change.
 */
using DraneZo.Tagged;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class PdfFieldElement : ElementNode2, IDocumentNode, ILayoutInfo, ISizeProvider, IRegistryEntry, IBoundsAdjuster
{
    /// <summary>
    /// Shared by all instances and bumped in each constructor, so every constructed element gets a
    /// sequential instanceId starting at 1.
    /// </summary>
    private static int instanceCounter;

    /// <summary>
    /// Reads the attribute seeded with nng.Open in the constructor and casts its stored value to
    /// the enum.
    /// </summary>
    public ElementEnums.nng GetOpenMode()
    {
        return (ElementEnums.nng)this.djgo(ResourceStrings.GetText(-924323834)).chum();
    }

    /// <summary>
    /// The default is a resource string assigned in the constructor, not an empty string.
    /// </summary>
    public string GetLabel()
    {
        return (string)this.djgo(ResourceStrings.GetText(-923982683)).chum();
    }

    public ElementEnums.nol GetVisibility()
    {
        return (ElementEnums.nol)this.djgo(ResourceStrings.GetText(-924127111)).chum();
    }

    /// <summary>
    /// Only updates an entry that already exists; if the key is missing, nothing is written and no
    /// entry is created. The value is passed as the enum's name string from ToString, not as the
    /// enum.
    /// </summary>
    public void SetVisibility(ElementEnums.nol visibility)
    {
        ValueStore store;
        if (this.djgn().TryGetValue(ResourceStrings.GetText(-924127111), out store))
        {
            store.__n97a7b162492b228e7dbd7b75(visibility.ToString());
        }
    }

    /// <summary>
    /// Each element owns its own layout; Clone builds a new one so that a copy never shares the
    /// original's.
    /// </summary>
    private ElementLayout layout;
    /// <summary>
    /// When useValueStore is true, content nodes are read from and registered into valueStore under
    /// dzvc() instead of being looked up among the children.
    /// </summary>
    private FieldValueStore valueStore;
    private bool useValueStore;
    /// <summary>
    /// Reset to 0 whenever the element is cloned.
    /// </summary>
    private int entryIndex;
    private int instanceId;
    /// <summary>
    /// Nodes refreshed by RefreshRelated after each SetValueText; Register keeps duplicates out.
    /// </summary>
    private List<ElementNode2> relatedNodes = new List<ElementNode2>();

    /// <summary>
    /// Seeds one attribute per key so that each typed getter has an entry to read: margins and
    /// paddings start at 0, z-index at 1, visibility at Visible, and the open mode at Open.
    /// </summary>
    internal PdfFieldElement()
    {
        int id;
        // Pre-increments the shared counter: the first element gets 1, the second gets 2, and so
        // on.
        instanceId = id = instanceCounter + 1;
        instanceCounter = id;
        layout = new ElementLayout(this);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924323834), ElementEnums.nng.Open);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924555251), string.Empty);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923980672), ElementEnums.nno.TopLeft);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924554142), 1);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924822703), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924823218), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924822614), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924822593), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923980321), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923980310), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923980315), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923980304), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924127111), ElementEnums.nol.Visible);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923981601), string.Empty);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924565370), 0f);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-924509661), string.Empty);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923981631), string.Empty);
        AttributeFactory.CreateAttribute(this, ResourceStrings.GetText(-923982683), ResourceStrings.GetText(-923980553));
    }

    public override object Clone()
    {
        // The clone gets a fresh ElementLayout bound to itself, and its entry index is reset to 0.
        PdfFieldElement clone = (PdfFieldElement)base.Clone();
        clone.layout = new ElementLayout(clone);
        clone.SetEntryIndex(0);
        return clone;
    }

    /// <summary>
    /// After the base loading runs, an element whose xtn child is of kind DataRef is added to the
    /// context's apqn collection.
    /// </summary>
    internal override void __ndfea924651f48dbefe8fbd8a(XmlContext context, XmlNode xmlNode)
    {
        base.__ndfea924651f48dbefe8fbd8a(context, xmlNode);
        xtn content = dzvg().fcwc(ResourceStrings.GetText(-924346929)) as xtn;
        if (content != null && content.gdou() == ElementEnums.nmk.DataRef)
        {
            context.apqn().Add(this);
        }
    }

    internal int GetEntryIndex()
    {
        return entryIndex;
    }

    internal void SetEntryIndex(int index)
    {
        entryIndex = index;
    }

    internal override ConfigurationItem CreateNew()
    {
        return new PdfFieldElement();
    }

    internal override string GetTypeName()
    {
        return ResourceStrings.GetText(-924270170);
    }

    internal override string[] GetDependencyNames()
    {
        // Returns 21 names, each taken from a static method of a different type.
        return new string[21]
        {
            dmi.blvg(),
            xtn.gdot(),
            uyp.fnkj(),
            qmc.ephs(),
            zja.gmnp(),
            yuw.gjwm(),
            wft.fvhx(),
            yqg.giyr(),
            pxz.emjs(),
            uvb.fmzp(),
            csr.bdpy(),
            ceg.bagb(),
            tbz.fdvn(),
            hqo.cnvw(),
            aaor.gszg(),
            qap.emue(),
            nyv.eask(),
            bzw.azgd(),
            gnz.chch(),
            bej.aomp(),
            nyu.ease()
        };
    }

    /// <summary>
    /// Never returns null; when no ceg child is found, a new ceg is returned but not added to the
    /// element, so changes to it are not kept.
    /// </summary>
    public ceg GetBox()
    {
        ceg box = czqx(ceg.bagb()) as ceg;
        if (box == null)
        {
            box = new ceg();
        }
        return box;
    }

    public ElementEnums.nno GetFont()
    {
        return (ElementEnums.nno)djgo(ResourceStrings.GetText(-923980672)).chum();
    }

    public float GetMarginTop()
    {
        return (float)djgo(ResourceStrings.GetText(-924822614)).chum();
    }

    public float GetMarginBottom()
    {
        return (float)djgo(ResourceStrings.GetText(-924822593)).chum();
    }

    public float GetMarginLeft()
    {
        return (float)djgo(ResourceStrings.GetText(-924822703)).chum();
    }

    public float GetMarginRight()
    {
        return (float)djgo(ResourceStrings.GetText(-924823218)).chum();
    }

    public float GetPaddingTop()
    {
        return (float)djgo(ResourceStrings.GetText(-923980315)).chum();
    }

    public float GetPaddingBottom()
    {
        return (float)djgo(ResourceStrings.GetText(-923980321)).chum();
    }

    public float GetPaddingLeft()
    {
        return (float)djgo(ResourceStrings.GetText(-923980304)).chum();
    }

    public float GetPaddingRight()
    {
        return (float)djgo(ResourceStrings.GetText(-923980310)).chum();
    }

    public int GetZIndex()
    {
        return (int)djgo(ResourceStrings.GetText(-924554142)).chum();
    }

    /// <summary>
    /// Delegates to pfl.eibs with the float attribute seeded to 0, and returns its result; point
    /// and size may be changed in place.
    /// </summary>
    public bool TryAdjustBounds(ref PointF point, ref SizeF size)
    {
        return pfl.eibs(ref point, ref size, ((float)djgo(ResourceStrings.GetText(-924565370)).chum()));
    }

    /// <summary>
    /// Only an Inactive element measures as SizeF.Empty. An Invisible element still reports its
    /// layout size, so it keeps its space even though Draw skips it.
    /// </summary>
    public SizeF __n636c8df269f502809c8ccaac()
    {
        if (GetVisibility() == ElementEnums.nol.Inactive)
        {
            return SizeF.Empty;
        }
        return layout.famj();
    }

    /// <summary>
    /// Recomputes the layout and returns its size without checking visibility, so an Inactive
    /// element still gets the layout's size here.
    /// </summary>
    public SizeF Refresh()
    {
        layout.famh();
        return layout.famj();
    }

    /// <summary>
    /// Stores Width under the key that GetMarginRight reads and Height under the key that
    /// GetMarginLeft reads, then recomputes the layout; the size from the final call is discarded.
    /// </summary>
    public void __naba158f16b2cd5525532bed7(SizeF size)
    {
        djgo(ResourceStrings.GetText(-924823218)).chun((object)size.Width);
        djgo(ResourceStrings.GetText(-924822703)).chun((object)size.Height);
        layout.famh();
        __n636c8df269f502809c8ccaac();
    }

    /// <summary>
    /// Only Invisible suppresses drawing; Inactive and Hidden elements are still drawn by the
    /// layout.
    /// </summary>
    public void Draw(gqa graphics, PointF locatinRect, SizeF fullSize)
    {
        if (GetVisibility() != ElementEnums.nol.Invisible)
        {
            layout.famk(graphics, locatinRect, fullSize);
        }
    }

    /// <summary>
    /// Chooses its source the same way as GetValueText, but without the store it looks up the child
    /// by a resource-string key; the result is null when that child is not an nyu.
    /// </summary>
    internal nyu GetOwnerNode()
    {
        if (useValueStore)
        {
            return valueStore.boxq(dzvc());
        }
        return dzvg().fcwc(ResourceStrings.GetText(-924835455)) as nyu;
    }

    /// <summary>
    /// Empty means there is no value text and no uvb child with a positive fcvx count. When the uvb
    /// is absent, ?. yields null, null &gt; 0 is false, and the negation makes that part true.
    /// </summary>
    internal bool IsEmpty()
    {
        return GetValueText() == null && !((dzvg().fcwc(uvb.fmzp()) as uvb)?.dzvg().fcvx() > 0);
    }

    /// <summary>
    /// Prefers the content node's easf text. It falls back to the uvb child's fmzq only when that
    /// text is null or there is no content node, and only if the uvb count is positive; otherwise
    /// it returns null.
    /// </summary>
    internal string GetValueText()
    {
        nyu content = null;
        if (useValueStore)
        {
            content = valueStore.boxq(dzvc());
        }
        else
        {
            content = (dzvg().fcwc(nyu.ease()) as nyu);
        }
        string result;
        if (content != null && null != (result = content.easf()))
        {
            return result;
        }
        uvb alternateText = dzvg().fcwc(uvb.fmzp()) as uvb;
        if (alternateText != null && alternateText.dzvg().fcvx() > 0)
        {
            return alternateText.fmzq();
        }
        return null;
    }

    /// <summary>
    /// With no content node, the value first goes to a qyl under the aaor child, but only when a
    /// uvb child with a positive count exists. Otherwise a new nyu is created through the liy
    /// factory, initialised with easg, added as a child and, when the store is in use, registered
    /// in it.
    /// </summary>
    internal void SetValueText(string value)
    {
        nyu content = null;
        if (useValueStore)
        {
            content = valueStore.boxq(dzvc());
        }
        else
        {
            content = (dzvg().fcwc(nyu.ease()) as nyu);
        }
        if (content == null)
        {
            uvb alternateText = dzvg().fcwc(uvb.fmzp()) as uvb;
            bool handled = false;
            if (alternateText != null && alternateText.dzvg().fcvx() > 0)
            {
                aaor paragraph = dzvg().fcwc(aaor.gszg()) as aaor;
                if (paragraph != null)
                {
                    qyl references = paragraph.dzvg().fcwc(qyl.esdi()) as qyl;
                    if (references != null)
                    {
                        references.esdk(value);
                        handled = true;
                    }
                }
            }
            if (!handled)
            {
                content = (nyu)liy.dibn().dibo(nyu.ease(), hov.Create).CreateNew();
                content.dzvf(this);
                content.easg();
                dzvg().fcvy(content);
                if (useValueStore)
                {
                    valueStore.boxp(dzvc(), content);
                }
            }
        }
        // content is still null only when the qyl path has taken the value, so easi is skipped in
        // that case.
        if (content != null)
        {
            content.easi(value);
        }
        // Related nodes are refreshed before this element's own layout is recomputed.
        RefreshRelated(relatedNodes);
        layout.famh();
        layout.famj();
    }

    /// <summary>
    /// Empties the child collection of each uvb under this key but keeps the uvb entries
    /// themselves, so a later AddPair reuses them rather than creating new ones.
    /// </summary>
    internal void ClearChildren()
    {
        foreach (uvb item in dzvl(ResourceStrings.GetText(-923980745)).fcvw())
        {
            item.dzvg().fcvw().Clear();
        }
    }

    /// <summary>
    /// The first call creates two uvb entries, each added both as a child and to the keyed
    /// collection; the second is flagged true and set to Hidden. Every call then appends an aawp to
    /// each entry: shortText to entries whose flag reads true, title to the rest.
    /// </summary>
    internal void AddPair(string title, string shortText)
    {
        sxt alternateTexts = dzvl(ResourceStrings.GetText(-923980745));
        if (alternateTexts.fcvw().Count == 0)
        {
            uvb fullText = new uvb();
            dzvg().fcvy(fullText);
            fullText.dzvf(this);
            alternateTexts.fcvy(fullText);
            uvb shortTextItem = new uvb();
            shortTextItem.djgn()[ResourceStrings.GetText(-924565407)] = new mok(true);
            qyh format = new qyh();
            format.chun(ElementEnums.nol.Hidden);
            shortTextItem.djgn()[ResourceStrings.GetText(-924127111)] = format;
            dzvg().fcvy(shortTextItem);
            shortTextItem.dzvf(this);
            alternateTexts.fcvy(shortTextItem);
        }
        foreach (uvb item in alternateTexts.fcvw())
        {
            if ((bool)item.djgn()[ResourceStrings.GetText(-924565407)].chum())
            {
                item.dzvg().fcvw().Add(new aawp(item, shortText));
            }
            else
            {
                item.dzvg().fcvw().Add(new aawp(item, title));
            }
        }
    }

    /// <summary>
    /// PdfFieldElement items are re-measured through Refresh, other pfl items get eibr, and
    /// anything else is skipped. Because of the continue, no item receives both calls.
    /// </summary>
    internal static void RefreshRelated(List<ElementNode2> list)
    {
        foreach (ElementNode2 item in list)
        {
            PdfFieldElement element = item as PdfFieldElement;
            if (element != null)
            {
                element.Refresh();
                continue;
            }
            if (item is pfl adjuster)
            {
                adjuster.eibr();
            }
        }
    }

    /// <summary>
    /// The Contains check means a node is refreshed once per text change, however many times it
    /// registers.
    /// </summary>
    public void Register(ElementNode2 callback)
    {
        if (!relatedNodes.Contains(callback))
        {
            relatedNodes.Add(callback);
        }
    }

    /// <summary>
    /// The key is the current value text, so it changes with SetValueText and can be null.
    /// </summary>
    public string GetKey()
    {
        return GetValueText();
    }

    /// <summary>
    /// Follows repeated dzve calls starting from this element and returns the first sj found, or
    /// null when the chain ends without one.
    /// </summary>
    internal sj FindParentContainer()
    {
        for (lnr node = dzve(); node != null; node = node.dzve())
        {
            sj container;
            if ((container = (node as sj)) != null)
            {
                return container;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the uyq child of the owner node only when its fnkr check passes; a missing owner
    /// node, a missing option and a failed check all give null.
    /// </summary>
    internal uyq GetChoiceOption()
    {
        uyq option = null;
        nyu content = GetOwnerNode();
        if (content != null)
        {
            option = (content.dzvg().fcwc(ResourceStrings.GetText(-924783815)) as uyq);
            if (option != null && !option.fnkr())
            {
                return null;
            }
        }
        return option;
    }

    /// <summary>
    /// Always reports the element as editable.
    /// </summary>
    internal override bool IsEditable()
    {
        return true;
    }
}
