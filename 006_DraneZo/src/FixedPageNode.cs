/*
 * Represents a page-sequence element that collects its named flows and an optional title, and
 * supplies the master page to use for each page. The property-reading override stores the master
 * reference and the writing-mode/bidi pair, and Initialize then resolves that name, first as a
 * simple page master and then as a sequence master, through the document's resource dictionary.
 * AddChild fills the flow dictionary keyed by flow name, checking each name first. Finish requires
 * at least one flow that is not a ResourceItem2. Layout code then asks SelectMasterPage and the
 * Allows* methods, which fall back to the simple master when no sequence master was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FixedPageNode : jjv, IBoxModel
{
    private string wrapper;
    private string language;
    private string masterReference;
    private INumericValue2 referenceOrientation;
    private WritingModeBidiPair writingModeBidi;
    private Dictionary<string, ElementBase4> flows;
    private MasterReference simplePageMaster;
    private ViewState2 pageSequenceMaster;
    private rud title;
    /// <summary>
    /// Runs the base property setup first, then copies the values this element needs out of the
    /// property list. The writing mode and unicode-bidi codes are combined into one
    /// WritingModeBidiPair, which the box-model getters below read.
    /// </summary>
    public override void __n19edaee0f04be08430b5e527(ChainedScope pPropList)
    {
        base.__n19edaee0f04be08430b5e527(pPropList);
        wrapper = pPropList.Lookup(PropertyId.FO_WRAPPER).__n98cb7c69fdf47356fbd786d7();
        language = pPropList.Lookup(PropertyId.PR_LANGUAGE).__n98cb7c69fdf47356fbd786d7();
        masterReference = pPropList.Lookup(PropertyId.PR_MASTER_REFERENCE).__n98cb7c69fdf47356fbd786d7();
        referenceOrientation = pPropList.Lookup(PropertyId.PR_REFERENCE_ORIENTATION).__n25955c97828bb95f33ae177a();
        writingModeBidi = new WritingModeBidiPair(EdgeKind.FromCode(pPropList.Lookup(PropertyId.PR_WRITING_MODE).__n840e4bc5f268a8b62d3903bc()), UnicodeBidiConverter.fbed(pPropList.Lookup(PropertyId.PR_UNICODE_BIDI).__n840e4bc5f268a8b62d3903bc()));
        // A null or empty master reference is reported through bpcp, and the remaining setup still
        // runs.
        if (string.IsNullOrEmpty(masterReference))
        {
            bpcp(StringTable5.Lookup(-844729603));
        }
    }

    internal override void Initialize()
    {
        base.Initialize();
        flows = new Dictionary<string, ElementBase4>();
        // The name is looked up as a simple page master first; the sequence-master lookup runs
        // only when that returns null, and both being null is reported through bpck.
        simplePageMaster = __n72c6bf413545f475bc69fdf4().bmog().GetPage(masterReference);
        if (simplePageMaster == null)
        {
            pageSequenceMaster = __n72c6bf413545f475bc69fdf4().bmog().GetStyle(masterReference);
            if (pageSequenceMaster == null)
            {
                bpck().__nb69152b350302cec387588b1(this, bpcv(), masterReference, bpce());
            }
        }
        // Registers this node only after the master lookups, so pageSequenceMaster and
        // simplePageMaster are already set when the registrar sees it.
        __nbb918e2ebcfd71d98d6247f4().__n3a0033cc6b2cdaf668e403d1(this);
    }

    /// <summary>
    /// Returns true as soon as it meets a flow whose value is not a ResourceItem2, so
    /// static-content entries alone give false, and so does an empty dictionary.
    /// </summary>
    internal bool HasBodyFlow()
    {
        ElementBase4 theContent = default(ElementBase4);
        bool result = default(bool);
        foreach (ElementBase4 content in flows.Values) {
            theContent = content;
            if (theContent is ResourceItem2)
            {
                continue;
            }

            bool value = true;
            result = value;
            return result;
        }

        return false;
    }

    internal override void Finish()
    {
        // A sequence with only static content or no flows at all is reported, but the
        // end-of-element call below still runs.
        if (!HasBodyFlow())
        {
            bpco(StringTable5.Lookup(-843834480));
        }
        __nbb918e2ebcfd71d98d6247f4().__n16723cc865ea27fce538649a(this);
    }

    /// <summary>
    /// Checks only names in the one namespace it compares against, and any other namespace passes
    /// with no report. For the first local name, an already set title or any added flow is
    /// reported. Otherwise the name is accepted, as are the two names that return early, and every
    /// other name goes to bpcn.
    /// </summary>
    internal override void ValidateAttribute(IRange pValidator, string pNamespaceURI, string pLocalName)
    {
        if (StringTable5.Lookup(-844714396).Equals(pNamespaceURI))
        {
            if (StringTable5.Lookup(-844728507).Equals(pLocalName))
            {
                if (title != null)
                {
                    bpcl(pValidator, StringTable5.Lookup(-843834437));
                    return;
                }
                if (flows.Count != 0)
                {
                    bpcm(pValidator, StringTable5.Lookup(-843834437), StringTable5.Lookup(-843832244));
                    return;
                }
            }
            else if (StringTable5.Lookup(-844729979).Equals(pLocalName))
            {
                return;
            }
            else if (StringTable5.Lookup(-844727062).Equals(pLocalName))
            {
                return;
            }
            else
            {
                bpcn(pValidator, pNamespaceURI, pLocalName);
            }
        }
    }

    internal override void AddChild(Context pObj)
    {
        int foType = pObj.GetElementId();
        switch ((PropertyId) foType)
        {
            case PropertyId.FO_FLOW:
                CheckFlowName((EndTagToken) pObj);
                // CheckFlowName reports a repeated name through bpck; if that call returns,
                // Dictionary.Add throws ArgumentException for the duplicate key.
                flows.Add(((EndTagToken) pObj).bxkl(), (ElementBase4) (EndTagToken) pObj);
                break;
            case PropertyId.FO_STATIC_CONTENT:
                CheckFlowName((ResourceItem2) pObj);
                flows.Add(((EndTagToken) pObj).bxkl(), (ElementBase4) (EndTagToken) pObj);
                break;
            case PropertyId.FO_TITLE:
                // A later title child replaces any earlier one without a report.
                title = (rud)pObj;
                break;
            default:
                base.AddChild(pObj);
                break;
        }
    }

    /// <summary>
    /// A flow name must be unique in this sequence, and it must be either known to some page master
    /// (HasPageElement) or equal to one of the two fixed names compared here.
    /// </summary>
    private void CheckFlowName(EndTagToken pFoFlow)
    {
        string flowName = pFoFlow.bxkl();
        if (ContainsFlow(flowName))
        {
            bpck().__nc5c7a4111667ae99b541a3af(this, pFoFlow.bpcv(), flowName, pFoFlow.bpce());
        }
        if (!__n72c6bf413545f475bc69fdf4().bmog().HasPageElement(flowName) && !flowName.Equals(StringTable5.Lookup(-844659986)) && !flowName.Equals(StringTable5.Lookup(-844727231)))
        {
            bpck().__n9598b82c937879f63d587d0d(this, pFoFlow.bpcv(), flowName, pFoFlow.bpce());
        }
    }

    public ResourceItem2 GetStaticContent(string pFlowName)
    {
        if (flows.ContainsKey(pFlowName))
        {
            if (flows[pFlowName] is ResourceItem2)
            {
                return (ResourceItem2) flows[pFlowName];
            }
        }
        return null;
    }

    public rud GetTitle()
    {
        return title;
    }

    public UnicodeBidiConverter GetSize()
    {
        return writingModeBidi.GetSize();
    }

    public bool ContainsFlow(string pFlowName)
    {
        return flows.ContainsKey(pFlowName);
    }

    public Dictionary<string, ElementBase4> GetFlows()
    {
        return flows;
    }

    /// <summary>
    /// With no sequence master the simple master is returned whatever the page flags are, which is
    /// null if neither lookup in Initialize succeeded.
    /// </summary>
    public MasterReference SelectMasterPage(int pPageNum, bool pIsFirst, bool pIsLast, bool pIsBlank)
    {
        if (pageSequenceMaster == null)
        {
            return simplePageMaster;
        }
        // Page 3 gives odd = true and page 4 gives false. Because C# keeps the sign of the
        // dividend, -3 % 2 is -1, so a negative page number is never odd.
        bool odd = pPageNum % 2 == 1;
        return pageSequenceMaster.bwuf(odd, pIsFirst, pIsLast, pIsBlank, GetFlows());
    }

    /// <summary>
    /// Without a sequence master a first page is allowed, but left and right pages are not.
    /// </summary>
    public bool AllowsFirstPage()
    {
        if (pageSequenceMaster != null)
        {
            return pageSequenceMaster.bwuc();
        }
        return true;
    }

    public bool AllowsLeftPage()
    {
        if (pageSequenceMaster != null)
        {
            return pageSequenceMaster.bwud();
        }
        return false;
    }

    public bool AllowsRightPage()
    {
        if (pageSequenceMaster != null)
        {
            return pageSequenceMaster.bwue();
        }
        return false;
    }

    public string GetMasterReference()
    {
        return masterReference;
    }

    public override string GetElementName()
    {
        return StringTable5.Lookup(-844729587);
    }

    public override int GetElementId()
    {
        return 53;
    }

    public string GetWrapper()
    {
        return wrapper;
    }

    public string GetLanguage()
    {
        return language;
    }

    /// <summary>
    /// Gives the offset of the reference orientation, or 0 when no orientation was read.
    /// </summary>
    public override int __ncd12805a2def43abbe3129ca()
    {
        if (referenceOrientation != null)
        {
            return referenceOrientation.Offset();
        }
        return 0;
    }

    /// <summary>
    /// These fallbacks apply only while writingModeBidi is still null, before the property-reading
    /// override has run.
    /// </summary>
    public ContentKind4 GetTop()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetTop();
        }
        return ContentKind4.RefIndex;
    }

    public ContentKind4 GetRight()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetRight();
        }
        return ContentKind4.RelativePosition;
    }

    public ContentKind4 GetBottom()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetBottom();
        }
        return ContentKind4.RefIndex;
    }

    public ContentKind4 GetLeft()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetLeft();
        }
        return ContentKind4.RelativePosition;
    }

    public ContentKind4 GetOrigin()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetOrigin();
        }
        return ContentKind4.RelativePosition;
    }

    public EdgeKind GetFonts()
    {
        if (writingModeBidi != null)
        {
            return writingModeBidi.GetFonts();
        }
        return EdgeKind.Horizontal;
    }

    /// <summary>
    /// Folds the stack through each flow's bpcz in dictionary order, so each flow receives the
    /// stack returned by the previous one. It returns the stack unchanged if Initialize has not yet
    /// created the dictionary.
    /// </summary>
    protected override Stack<TextRunBuilder> CollectNodes(Stack<TextRunBuilder> pStack, TextRunBuilder pParent)
    {
        if (flows == null)
        {
            return pStack;
        }
        foreach (var foObj in flows.Values) {
            var child = (Context)foObj;
            var stack = child.bpcz(pStack);
            pStack = stack;
        }
        return pStack;
    }

    /// <summary>
    /// Empties the same dictionary that GetFlows hands out, so HasBodyFlow returns false
    /// afterwards.
    /// </summary>
    public void ClearFlows()
    {
        flows.Clear();
    }
}
