internal sealed partial class XPathAxes
{
    /// <summary>
    /// Matches when the parent element matches the inner axis.
    /// </summary>
    private sealed class SelfAxis : Axis
    {
        /// <summary>
        /// Applies the inner axis to the parent element of a.bkbj; an element with no parent
        /// returns false without taking a scope from dxb.bkbi.
        /// </summary>
        public override bool Matches(dxb a)
        {
            if (a.bkbj.ParentElement == null)
                return false;
            var newscope = dxb.bkbi.__n47f2f64dfe4bdc989ccea3ef();
            newscope.bkbr = a.bkbr;
            newscope.bkbs = a.bkbs;
            newscope.bkbn = a.bkbn;

            newscope.bkbu(a.bkbj.ParentElement);
            var result = inner.Matches(newscope);
            // The scope is handed back before the result is returned, whatever that result is.
            dxb.bkbi.__n8065cd32495c67eb1fd57fc6(newscope);
            return result;
        }
    }
}
