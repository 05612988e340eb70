using System;
using System.Collections.Generic;

abstract class TwoFloatSignature : ony
{
	/// <summary>
	/// Arguments are matched by position, and both must be float.
	/// </summary>
	protected override List<Type> GetArgumentTypes()
	{
		return new List<Type>
		{
			typeof(float),
			typeof(float)
		};
	}
}
