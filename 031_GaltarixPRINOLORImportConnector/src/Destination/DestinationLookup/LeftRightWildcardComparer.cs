/*
 * Matches values that contain the pattern anywhere, ignoring case; a null or empty pattern accepts
 * every value, even null.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
	class LeftRightWildcardComparer : IParamComparer
	{
		private string _comparer = null;

		public LeftRightWildcardComparer(string comparer)
		{
			this._comparer = comparer;
		}

		public bool Match(string compared)
		{

            // Checked before the value is used, so the empty pattern from a bare "*" matches
            // without dereferencing it.
            if (string.IsNullOrEmpty(this._comparer))
			{
				return true;
			}
            // Lowercasing uses the invariant culture, like the other comparers.
            return compared.ToLowerInvariant().Contains(_comparer.ToLowerInvariant());	
	   
		}
	}
}
