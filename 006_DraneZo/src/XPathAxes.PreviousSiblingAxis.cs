internal sealed partial class XPathAxes
{
    /// <summary>
    /// Matches when the immediately preceding sibling element matches the inner axis.
    /// </summary>
    private sealed class PreviousSiblingAxis : Axis
    {
        /// <summary>
        /// Tests only the nearest earlier sibling element; unlike PrecedingSiblingAxis, it never
        /// looks further back.
        /// </summary>
        public override bool Matches(dxb a)
        {
            var lastChild = a.bkbj.PreviousElementSibling;
            // No earlier sibling means false at once, before any scope is taken from dxb.bkbi, so
            // none needs returning.
            if (lastChild == null)
            {
                return false;
            }
            var newscope = dxb.bkbi.__n47f2f64dfe4bdc989ccea3ef();
            newscope.bkbr = a.bkbr;
            newscope.bkbs = a.bkbs;
            newscope.bkbn = a.bkbn;

            newscope.bkbu(lastChild);
            var result = inner.Matches(newscope);
            dxb.bkbi.__n8065cd32495c67eb1fd57fc6(newscope);
            return result;
        }
    }
}
