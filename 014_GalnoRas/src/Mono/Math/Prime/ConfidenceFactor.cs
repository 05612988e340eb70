/*
 * Confidence levels numbered 0 to 5, from ExtraLow up to Provable.
 */
using System;

namespace Mono.Math.Prime
{
#region ConfidenceFactor

    internal enum ConfidenceFactor
	{
		ExtraLow	= 0x00,
		Low			= 0x01,
		Medium		= 0x02,
		High		= 0x03,
		ExtraHigh	= 0x04,

		Provable	= 0x05
	}

#endregion
}
