/*
 * Supplies a fixed table that pairs integer keys with JoiningType values and hands it to TableBase
 * by overriding its __n0d64e12d457b8cfc76f6ecab member. The table is pure data with no lookup
 * logic of its own. Each call builds and returns a fresh array, and its keys run in non-decreasing
 * order. Keys falling in the gaps between runs, such as 69446 through 69456 or 69580 through
 * 69820, have no entry at all.
 */
using System;

/// <summary>
/// Passes its own type as TableBase's type argument, so the base class is specialised for this
/// table type.
/// </summary>
internal sealed class JoiningTypeTable : TableBase<JoiningTypeTable>
{
	/// <summary>
	/// Returns the table as key-and-type pairs. A new array and new Tuple objects are created on
	/// every call, so a caller that alters the result does not change what later calls receive.
	/// </summary>
	protected override Tuple<int, JoiningType>[] __n0d64e12d457b8cfc76f6ecab()
	{
		// Several keys appear more than once in a row: 69460 four times, 69579 seven times and
		// 69837 four times. Each repeat carries the same JoiningType as its first appearance, so
		// entries sharing a key never disagree about that key's type. Keys fall into three runs,
		// 69439 to 69579, 69821 to 69837, and 125184 to 125194. LEFT_JOINING is used only for key
		// 69579.
		return new Tuple<int, JoiningType>[]
		{
			new Tuple<int, JoiningType>(69439, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69440, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69441, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69442, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69443, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69444, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69445, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69457, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69458, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69459, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69460, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69460, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69460, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69460, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69552, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69553, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69554, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69555, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69556, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69557, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69558, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69559, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69560, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69561, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69562, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69563, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69564, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69565, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69566, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69567, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69568, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69569, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69570, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69571, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69572, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69573, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69574, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69575, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69576, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69577, JoiningType.RIGHT_JOINING),
			new Tuple<int, JoiningType>(69578, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69579, JoiningType.LEFT_JOINING),
			new Tuple<int, JoiningType>(69821, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69837, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69837, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69837, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(69837, JoiningType.NON_JOINING),
			new Tuple<int, JoiningType>(125184, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125185, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125186, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125187, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125188, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125189, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125190, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125191, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125192, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125193, JoiningType.DUAL_JOINING),
			new Tuple<int, JoiningType>(125194, JoiningType.DUAL_JOINING)
		};
	}
}
