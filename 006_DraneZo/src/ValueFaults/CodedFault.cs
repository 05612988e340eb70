/*
 * Operation fault that stores an integer code given at construction.
 */
using System;
using ValueFaults;

namespace ValueFaults
{
	internal class CodedFault: OperationFault
	{
		private Int32 code;

		public CodedFault(Int32 value) 
		{
			code = value;
		}
  }
}
