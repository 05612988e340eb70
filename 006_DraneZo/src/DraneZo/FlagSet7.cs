/*
 * Holds four booleans in a value type and exposes them by index 0 to 3. The constructor sets them
 * in argument order.
 */
using System;

namespace DraneZo;

internal struct FlagSet7
{
	private bool flag0;

	private bool flag1;

	private bool flag2;

	private bool flag3;

	/// <summary>
	/// Any index outside 0 to 3 throws IndexOutOfRangeException, on both get and set.
	/// </summary>
	public bool this[int index]
	{
		get
		{
			switch (index)
			{
			case 0:
				return flag0;
			case 1:
				return flag1;
			case 2:
				return flag2;
			case 3:
				return flag3;
			default:
				throw new System.IndexOutOfRangeException();
			}
		}
		set
		{
			switch (index)
			{
			case 0:
				flag0 = value;
				break;
			case 1:
				flag1 = value;
				break;
			case 2:
				flag2 = value;
				break;
			case 3:
				flag3 = value;
				break;
			default:
				throw new System.IndexOutOfRangeException();
			}
		}
	}

	public FlagSet7(bool first, bool second, bool third, bool fourth)
	{
		flag0 = first;
		flag1 = second;
		flag2 = third;
		flag3 = fourth;
	}
}
