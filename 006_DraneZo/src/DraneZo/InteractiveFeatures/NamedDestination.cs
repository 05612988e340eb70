using DorroNix;
using PdfFonts;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Represents the named destination of PDF document. Named destination may
    /// be used to search specified location in document.
    /// </summary>
    public sealed class NamedDestination : IAppointment
    {
        #region private
        /// <summary>
        /// Holds one of two sources, and each constructor sets exactly one of them.
        /// </summary>
        private IDateValue m_xlat;
        private IPdfDestinationName m_ol;
        #endregion

        #region properties

        /// <summary>
        /// Gets name of destination.
        /// </summary>
        public string Name 
        {  get 
            {
                // The first source wins when both are set. Name is null when neither is set.
                if (m_xlat != null) return m_xlat.GetKey();
                if (m_ol != null) return m_ol.GetTitle();
                return null;
            }
        }
        #endregion

        #region construction

        internal NamedDestination(IDateValue xlat) { m_xlat = xlat; }
        internal NamedDestination(IPdfDestinationName ol) { m_ol = ol; }
        #endregion

        /// <summary>
        /// Returns the name of destination.
        /// </summary>
        /// <returns>Name of destination.</returns>
        public override string ToString() { return Name; }
    }
}
