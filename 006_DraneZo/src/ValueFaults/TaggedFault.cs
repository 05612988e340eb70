using System;
using ValueFaults;

namespace ValueFaults
{
	/// <summary>
	/// Operation fault that stores a tag string given at construction.
	/// </summary>
	internal class TaggedFault: OperationFault
	{
		private String tag;

		public TaggedFault(String value) 
		{
			tag = value;
		}
	}
}
