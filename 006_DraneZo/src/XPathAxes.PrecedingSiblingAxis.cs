internal sealed partial class XPathAxes
{
    /// <summary>
    /// Matches when any preceding sibling element matches the inner axis.
    /// </summary>
    private sealed class PrecedingSiblingAxis : Axis
    {
        /// <summary>
        /// Tries each earlier sibling element, nearest first, and returns true at the first one the
        /// inner axis accepts; with no match it returns false after handing the scope back.
        /// </summary>
        public override bool Matches(dxb a)
        {
            var newscope = dxb.bkbi.__n47f2f64dfe4bdc989ccea3ef();
            // Copies bkbr, bkbs and bkbn from a, so the inner axis sees the same context with only
            // the element changed.
            newscope.bkbr = a.bkbr;
            newscope.bkbs = a.bkbs;
            newscope.bkbn = a.bkbn;
            for (var xmlElement = a.bkbj.PreviousElementSibling; xmlElement != null; 
                xmlElement = xmlElement.PreviousElementSibling)
            {
                newscope.bkbu(xmlElement);
                if (inner.Matches(newscope))
                {
                    dxb.bkbi.__n8065cd32495c67eb1fd57fc6(newscope);
                    return true;
                }
            }
            dxb.bkbi.__n8065cd32495c67eb1fd57fc6(newscope);
            return false;
        }
    }
}
