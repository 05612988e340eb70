/*
 * String-keyed collection of ConfigurableBase values, enumerable as key-value pairs, with set,
 * remove, get, TryGet with an out parameter, a count and enumeration of values alone.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface INamedCollection2 : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, ConfigurableBase>>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Set returns a ConfigurableBase as well as storing one, so callers get a value back from
		/// each assignment.
		/// </summary>
		ConfigurableBase Set(string p0, ConfigurableBase p1);

		void Remove(string p0);

		ConfigurableBase Get(string p0);

		bool TryGet(string p0, out ConfigurableBase p1);

		int GetCount();

		System.Collections.Generic.IEnumerable<ConfigurableBase> GetValues();
	}
}
