/*
 * Event arguments carrying one string payload, fixed at construction and read through Payload().
 */
using System;

namespace PayloadEvents
{
	internal class PayloadEventArgs : EventArgs
	{
		private string payload;

		public PayloadEventArgs(string value)
		{
			payload = value;
		}

		public string Payload()
		{
			return payload;
		}
	}
}
