using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
	/// <summary>
	/// Contains match, ignoring case, for the "*x*" form; an empty pattern matches anything, even
	/// null.
	/// </summary>
	class LeftRightWildcardComparer : IParamComparer
	{
		private string _comparer = null;

		public LeftRightWildcardComparer(string comparer)
		{
			this._comparer = comparer;
		}

		public bool Match(string compared)
		{

            if (string.IsNullOrEmpty(this._comparer))
			{
				return true;
			}
            // ToLower follows the current culture, while the other comparers use the invariant
            // culture.
            return compared.ToLower().Contains(_comparer.ToLower());	
	   
		}
	}
}
