using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    public sealed class MarkupLoadOptions : LoadOptions
    {
        bool pageNumbering;

        public MarkupLoadOptions()
        {
			
        }

        public bool PageNumbering
        {
            get { return pageNumbering; }
            set { pageNumbering = value; }
        }
        
		/// <summary>
		/// PageNumbering is the only value this class yields for equality.
		/// </summary>
		protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return PageNumbering;
        }
    }
}
