/*
 * Matches values starting with the pattern, ignoring case invariantly; "inv*" is stored as "inv"
 * and accepts "INVOICE" but not "reinv".
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
	class RightWildCardComparer : IParamComparer
	{
		private string _comparer = null;

		public RightWildCardComparer(string comparer)
		{
			this._comparer = comparer;
		}

		public bool Match(string compared)
		{
			return compared.StartsWith(this._comparer, StringComparison.InvariantCultureIgnoreCase);
		}
	}

}
