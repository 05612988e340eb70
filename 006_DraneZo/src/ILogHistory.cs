/*
 * Exposes a list of log strings together with recover, trim-top and trim-bottom operations.
 */
using System.Collections.Generic;

internal interface ILogHistory
{
	List<string> Log { get; }

	void Recover();

	void TrimTop();

	void TrimBottom();
}
