/*
 * Matches values ending with the pattern, ignoring case invariantly; "*log" is stored as "log" and
 * accepts "Catalog".
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
	class LeftWildcardComparer : IParamComparer
	{
		private string _comparer = null;

		public LeftWildcardComparer(string comparer)
		{
			this._comparer = comparer;
		}

		public bool Match(string compared)
		{		
			return compared.EndsWith(this._comparer, StringComparison.InvariantCultureIgnoreCase);	
		}
	}

}
