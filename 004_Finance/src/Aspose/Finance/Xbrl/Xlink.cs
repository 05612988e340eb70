namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// Xlink within an XbrlDocument.
    /// </summary>
    public abstract class Xlink
    {
        /// <summary>
        /// Defaults to the zero value of XlinkType until SetType is called.
        /// </summary>
        private XlinkType xlinkType;
        
        /// <summary>
        /// Gets the Xlink type.
        /// </summary>
        public XlinkType Type
        {
            get { return xlinkType; }
        }

        /// <summary>
        /// Sets the Xlink type.
        /// </summary>
        /// <param name="xlinkType">Type of the xlink.</param>
        internal void SetType(XlinkType xlinkType)
        {
            this.xlinkType = xlinkType;
        }
    }
}
