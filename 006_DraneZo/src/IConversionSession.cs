/*
 * Session that builds an mqu from four boolean switches, applies xvt settings, validates a
 * string-keyed map, and reports several boolean states.
 */
using System.Collections.Generic;

internal interface IConversionSession
{
	mqu Create(bool first, bool second, bool third, bool fourth);

	void Reset();

	bool IsEnabled();

	bool IsActive();

	bool IsCompressed();

	void Apply(xvt settings);

	bool Validate(Dictionary<string, ewu> values);

	bool IsClosed();

	bool IsFinished();
}
