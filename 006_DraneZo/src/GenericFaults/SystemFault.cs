/*
 * Message-only exception derived from SystemException, so handlers for SystemException also catch
 * it.
 */
using System;

namespace GenericFaults
{
	internal class SystemFault: SystemException	{
		public SystemFault(String message) : base(message) {
		}


	}
}
