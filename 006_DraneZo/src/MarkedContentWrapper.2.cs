using System.Collections.Generic;

/// <summary>
/// 	The class is a grouping wrapper of DraneZo.Operator
/// </summary>
internal sealed class MarkedContentWrapper
{
    private readonly DraneZo.Operator op;
    private List<TextElement2> lstCat = new List<TextElement2>();

    public MarkedContentWrapper(DraneZo.Operator op)
    {
        this.op = op;
    }

    /// <summary>
    /// Returns the live list, so additions through AddOperand are visible to callers.
    /// </summary>
    public List<TextElement2> GetOperands()
    {
        return lstCat;
    }

    /// <summary>
    /// 	The method of getting an MCID
    /// </summary>
    /// <returns>The nullable int value</returns>
    public int? GetMarkedContentId()
    {
        // Only BDC carries a property list, so any other operator has no MCID.
        if (!(op is DraneZo.Operators.BDC bdc))
        {
            return new int?();
        }

        return bdc.Properties.MCID;
    }

    /// <summary>
    /// 	The method of getting an Tag
    /// </summary>
    /// <returns>The string</returns>
    public string GetTag()
    {
        // Operators other than BDC yield a null tag.
        if (!(op is DraneZo.Operators.BDC bdc))
            return null;

        return bdc.Tag;
    }

    /// <summary>
    /// 	The method to add an operation
    /// </summary>
    /// <param name="op">The parsed operator</param>
    public void AddOperand(TextElement2 op)
    {
        lstCat.Add(op);
    }
}
