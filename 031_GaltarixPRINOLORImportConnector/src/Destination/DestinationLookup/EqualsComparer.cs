/*
 * Matches a value equal to the pattern, ignoring case under invariant-culture rules; a null value
 * throws NullReferenceException.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
	class EqualsComparer : IParamComparer
	{
		private string _comparer = null;

		public EqualsComparer(string comparer)
		{
			this._comparer = comparer;
		}

		public bool Match(string compared)
		{		
			return compared.Equals(this._comparer, StringComparison.InvariantCultureIgnoreCase);
		}
	}

}
