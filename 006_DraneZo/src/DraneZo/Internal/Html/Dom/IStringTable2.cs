/*
 * An IIndexSet keyed by uint ids, each giving a List<int>, a count and a string. Intern and
 * InternValue return an id for a list or one value, FindKeys returns ids matching a list or value,
 * and SetValue accepts int, uint, char, long, List<int> or int[].
 */
using System.Collections.Generic;


namespace DraneZo.Internal.Html.Dom
{
	internal interface IStringTable2 : IIndexSet
	{
		string GetString(uint id);
		System.Collections.Generic.List<int> GetValues(uint id);
		int GetCount(uint id);
		uint Intern(System.Collections.Generic.List<int> values);
		uint InternValue(int value);
		System.Collections.Generic.List<uint> FindKeys(System.Collections.Generic.List<int> values);
		System.Collections.Generic.List<uint> FindKeys(int value);
		void SetValue(uint id, int value);
		void SetValue(uint id, uint value);
		void SetValue(uint id, char value);
		void SetValue(uint id, long value);
		void SetValue(uint id, System.Collections.Generic.List<int> values);
		void SetValue(uint id, int[] values);
		void AddValue(uint id, int value);
		void AddValue(uint id, System.Collections.Generic.List<int> values);
	}
}
