/*
 * Operation fault naming an operation; the name shows only in ToString, because Message keeps the
 * default text from OperationFault.
 */
using System;
using ValueFaults;

namespace UnknownOperations
{
	internal class UnknownOperationError: ValueFaults.OperationFault
	{
		private String operationName;

		public UnknownOperationError(String name) 
		{
			operationName = name;
		}

		public override String ToString() 
		{
			return "Unknown operation: " + operationName;
		}
	}
}
