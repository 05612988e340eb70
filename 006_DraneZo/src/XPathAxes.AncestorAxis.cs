internal sealed partial class XPathAxes
{
    /// <summary>
    /// Matches when any ancestor element matches the inner axis.
    /// </summary>
    private sealed class AncestorAxis : Axis
    {
        /// <summary>
        /// Walks upward from the parent of a.bkbj and returns true at the first ancestor the inner
        /// axis accepts; an element without a parent returns false.
        /// </summary>
        public override bool Matches(dxb a)
        {
            // The scope from dxb.bkbi carries a's context fields, is retargeted with bkbu for each
            // ancestor, and is handed back on both exits.
            var newscope = dxb.bkbi.__n47f2f64dfe4bdc989ccea3ef();
            newscope.bkbr = a.bkbr;
            newscope.bkbs = a.bkbs;
            newscope.bkbn = a.bkbn;
            for (var xmlElement = a.bkbj.ParentElement; xmlElement != null; xmlElement = xmlElement.ParentElement)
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
