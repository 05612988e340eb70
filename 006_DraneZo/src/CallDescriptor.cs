/*
 * Holds a call's ordinal and builds a text form and a combined hash from a name and its arguments.
 * Describe and ToString both return BuildDescription's result.
 */
using System.Text;

internal partial class CallDescriptor
{
	public readonly int Ordinal;

	protected CallDescriptor(int ordinal)
	{
		Ordinal = ordinal;
	}

	protected static string FormatCall(string name, object[] arguments)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(svh.esry(name));
		stringBuilder.Append('(');
		// flag is true only for the first argument, so commas go between items and never before
		// the first.
		bool flag = true;
		foreach (object obj in arguments)
		{
			if (flag)
			{
				flag = false;
			}
			else
			{
				stringBuilder.Append(',');
			}
			stringBuilder.Append(svh.esry(obj));
		}
		stringBuilder.Append(')');
		return stringBuilder.ToString();
	}

	protected static int CombineHash(int seed, object[] arguments)
	{
		// Multiplying by 31 for each argument makes order count, and null arguments still change
		// the value. A null or empty array gives 19 plus seed.
		int num = 19;
		if (arguments != null)
		{
			foreach (object obj in arguments)
			{
				num *= 31;
				if (obj != null)
				{
					num += noq.dlru(obj.GetHashCode());
				}
			}
		}
		num += seed;
		return num;
	}

	public virtual qtv<object> GetArguments()
	{
		// With no override, a call reports no arguments.
		qtv<object> result = new qtv<object>(new object[0]);
		return result;
	}

	public virtual string Describe()
	{
		return BuildDescription();
	}

	public override string ToString()
	{
		return Describe();
	}
}
