/*
 * Operation fault that stores a label string given at construction.
 */
using System;
using ValueFaults;

namespace ValueFaults
{
	internal class LabelledFault: OperationFault
	{
		private String label;

		public LabelledFault(String value) 
		{
			label = value;
		}
	}
}
