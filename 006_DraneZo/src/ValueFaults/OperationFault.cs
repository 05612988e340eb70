/*
 * Abstract SystemException base for the operation faults; its parameterless constructor leaves the
 * default message.
 */
using System;
namespace ValueFaults
{
	internal abstract class OperationFault: SystemException
	{
 		protected OperationFault(): base() 
		{
		}
	}
}
