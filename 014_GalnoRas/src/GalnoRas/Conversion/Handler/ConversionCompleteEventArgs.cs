/*
 * Base for completion arguments. Construction fixes the conversion type, which has no later
 * setter, and sets the status to Completed.
 */
using GalnoRas.Conversion.Domain;


namespace GalnoRas.Conversion.Handler
{
    public abstract class ConversionCompleteEventArgs : ConversionEventArgs
    {
        private ConversionType conversionType;
        private bool usedCache;

        protected ConversionCompleteEventArgs(ConversionType conversionType)
        {
            SetConversionType(conversionType);
            Status = ConversionStatus.Completed;
        }

        public ConversionType ConversionType
        {
            get
            {
                return conversionType;
            }
        }

        private void SetConversionType(ConversionType value)
        {
            conversionType = value;
        }

        public bool UsedCache
        {
            get
            {
                return usedCache;
            }
        }

        /// <summary>
        /// Internal setter, so only library code marks whether the result came from the cache; the
        /// flag stays false until set.
        /// </summary>
        internal void SetUsedCache(bool value)
        {
            usedCache = value;
        }
    }
}
