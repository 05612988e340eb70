/*
 * Shared base for conversion event arguments, holding the conversion guid and a status that
 * subclasses set in their constructors.
 */
namespace GalnoRas.Conversion.Handler
{
    public abstract class ConversionEventArgs
    {
        private string conversionGuid;
        private ConversionStatus status;
        protected ConversionEventArgs()
        {
        }

        public string ConversionGuid
        {
            get
            {
                return conversionGuid;
            }
        }

        /// <summary>
        /// ConversionHandler stamps its per-instance guid here before it raises start events.
        /// </summary>
        internal void SetConversionGuid(string value)
        {
            conversionGuid = value;
        }

        public ConversionStatus Status
        {
            get
            {
                return status;
            }
            protected set
            {
                status = value;
            }
        }
    }
}
