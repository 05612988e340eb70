/// <summary>
/// Stores a page-selection rule read from a property scope: a master reference name and three
/// numeric conditions. IsApplicable tests a page's odd, first, last and blank flags against those
/// conditions. Resolve turns the name into a MasterReference through a dictionary, and Emit passes
/// the element to its parent, which is cast to qpg. GetResolvedTarget returns null until Resolve
/// has found a match.
/// </summary>
internal sealed class FlowMarkerElement : ElementBase4
{
    private string masterReference;

    private MasterReference resolvedTarget;

    private int pagePosition;

    private int oddOrEven;

    private int blankOrNotBlank;

    public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
    {
        masterReference = scope.Lookup(PropertyId.PR_MASTER_REFERENCE).__n98cb7c69fdf47356fbd786d7();
        pagePosition = scope.Lookup(PropertyId.PR_PAGE_POSITION).__n840e4bc5f268a8b62d3903bc();
        oddOrEven = scope.Lookup(PropertyId.PR_ODD_OR_EVEN).__n840e4bc5f268a8b62d3903bc();
        blankOrNotBlank = scope.Lookup(PropertyId.FO_FLOW).__n840e4bc5f268a8b62d3903bc();

        // An empty or missing master reference is passed to bpcp with a table message.
        if (string.IsNullOrEmpty(masterReference))
        {
            bpcp(StringTable5.Lookup(-844729603));
        }
    }

    internal override void Emit()
    {
        GetParentSequence().ehgv(this);
    }

    private qpg GetParentSequence()
    {
        return (qpg)bpca;
    }

    internal override void ProcessElement(IRange range, string name, string value)
    {
        bpcn(range, name, value);
    }

    internal bool IsApplicable(bool isOdd, bool isFirst, bool isLast, bool isBlank)
    {
        // All three tests must pass, and the value 8 passes each test whatever the flags are. For
        // example, pagePosition 50, oddOrEven 8 and blankOrNotBlank 16 accept only a first page
        // that is blank.
        if (pagePosition == 8
            || (pagePosition == 50 && isFirst)
            || (pagePosition == 72 && isLast)
            || (pagePosition == 186 && isFirst && isLast)
            || (pagePosition == 117 && (!isFirst) && (!isLast)))
        {
            if (oddOrEven == 8 || (oddOrEven == 99 && isOdd != false) || (oddOrEven == 43 && isOdd == false))
            {
                if (blankOrNotBlank == 8 || (blankOrNotBlank == 16 && isBlank) || (blankOrNotBlank == 98 && isBlank == false))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public MasterReference GetResolvedTarget()
    {
        return resolvedTarget;
    }

    public int GetPagePosition()
    {
        return pagePosition;
    }

    public override string GetElementName()
    {
        return StringTable5.Lookup(-844729668);
    }

    public override int GetElementId()
    {
        return 12;
    }

    public void Resolve(ResourceDictionaryNode dictionary)
    {
        resolvedTarget = dictionary.GetPage(masterReference);
        // An unknown name leaves resolvedTarget null and is reported to the service resolved from
        // bpcf().fbql().
        if (resolvedTarget == null)
        {
            ServiceResolver2.ResolveService(bpcf().fbql()).__n4850813ef13d0c68083556d6(this, bpca.bpcv(), masterReference, bpce());
        }
    }
}
