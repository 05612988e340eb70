/*
 * Resource dictionary holding named page masters and named styles, which share one namespace for
 * duplicate checks. Initialize registers it and creates both dictionaries. Children add themselves
 * through AddPage and AddStyle, and FixedPageNode resolves names through GetPage and GetStyle.
 * Finish checks region labels across all pages and initializes each style's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ResourceDictionaryNode : ElementBase4
{
    private Dictionary<string, MasterReference> pages;
    private Dictionary<string, ViewState2> styles;
    public override void __n19edaee0f04be08430b5e527(ChainedScope pPropList)
    {
    }

    internal override void Initialize()
    {
        __n72c6bf413545f475bc69fdf4().bmoh(this);
        pages = new Dictionary<string, MasterReference>();
        styles = new Dictionary<string, ViewState2>();
    }

    internal override void Finish()
    {
        if (bnrg == null)
        {
            // A missing bnrg is reported, and the checks below still run.
            bpco(StringTable5.Lookup(-843834399));
        }
        CheckRegionNames();
        InitializeStyles();
    }

    internal override void ValidateAttribute(IRange pValidator, string pNamespaceURI, string pLocalName)
    {
        if (StringTable5.Lookup(-844714396).Equals(pNamespaceURI))
        {
            // Within the compared namespace only two local names are accepted; names in other
            // namespaces are not checked.
            if (!pLocalName.Equals(StringTable5.Lookup(-844730022)) && !pLocalName.Equals(StringTable5.Lookup(-844729797)))
            {
                bpcn(pValidator, pNamespaceURI, pLocalName);
            }
        }
    }

    /// <summary>
    /// Each region label must map to the same default label in every page. For example, label x
    /// with default a in one page and b in another is reported, and the map keeps b for later
    /// comparisons.
    /// </summary>
    private void CheckRegionNames()
    {
        Dictionary<string, string> fontNames = new Dictionary<string, string>();
        string fontFamily;
        foreach (var foSimplePageMaster in pages.Values) {
            var fpm = (MasterReference)foSimplePageMaster;
            var regions = fpm.edrp();
            foreach (var foLayoutMasterSet in regions.Values) {
                var lms = (ReportElement)foLayoutMasterSet;
                if (fontNames.ContainsKey(lms.GetLabel()))
                {
                    fontFamily = fontNames[lms.GetLabel()];
                    if (!fontFamily.Equals(lms.GetDefaultLabel()))
                    {
                        bpck().__ne69382485169ab77583f83cb(this, lms.GetLabel(), fontFamily, lms.GetDefaultLabel(), bpce());
                    }
                }
                fontNames[lms.GetLabel()] = lms.GetDefaultLabel();
            }
        }
    }

    /// <summary>
    /// Runs in Finish so that all pages are already added when each style entry initializes against
    /// this dictionary.
    /// </summary>
    private void InitializeStyles()
    {
        foreach (var foStaticContents in styles.Values) {
            var sc = (ViewState2)foStaticContents;
            var contents = sc.bwua().GetEnumerator();
            while (contents.MoveNext()) {
                var pHandler = contents.Current;
                pHandler.Initialize(this);
            }
        }
    }

    internal void AddPage(MasterReference pFoSimplePageMaster)
    {
        string masterName = pFoSimplePageMaster.edrs();
        // A name already used by a page or a style is reported. If the reporter returns, Add still
        // throws only when the name is in pages; a name taken only by a style is added anyway.
        if (IsNameInUse(masterName))
        {
            bpck().__nfff1dc49a9a6782453ea76bb(this, bpcv(), masterName, pFoSimplePageMaster.bpce());
        }
        pages.Add(masterName, pFoSimplePageMaster);
    }

    private bool IsNameInUse(string pMasterName)
    {
        if (!pages.ContainsKey(pMasterName))
        {
            return styles.ContainsKey(pMasterName);
        }
        return true;
    }

    public MasterReference GetPage(string pMasterName)
    {
        if (!pages.ContainsKey(pMasterName))
        {
            return null;
        }
        return pages[pMasterName];
    }

    internal void AddStyle(string pMasterName, ViewState2 pFoStaticContent)
    {
        if (IsNameInUse(pMasterName))
        {
            bpck().__nfff1dc49a9a6782453ea76bb(this, bpcv(), pMasterName, pFoStaticContent.bpce());
        }
        // Same rule as AddPage: Add throws only when the name is already a key in styles.
        styles.Add(pMasterName, pFoStaticContent);
    }

    public ViewState2 GetStyle(string pMasterName)
    {
        if (!styles.ContainsKey(pMasterName))
        {
            return null;
        }
        return styles[pMasterName];
    }

    /// <summary>
    /// Returns true if any page master's edrq accepts the name; FixedPageNode uses this to check
    /// flow names.
    /// </summary>
    public bool HasPageElement(string pMasterName)
    {
        foreach (var foSchemePageMaster in pages.Values) {
            var fpm = (MasterReference)foSchemePageMaster;
            if (!fpm.edrq(pMasterName))
            {
                continue;
            }
            bool value = true;
            return value;
        }

        return false;
    }

    public override string GetElementName()
    {
        return StringTable5.Lookup(-844727159);
    }

    public override int GetElementId()
    {
        return 38;
    }
}
