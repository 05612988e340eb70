/*
 * Disposable session stage with a settable buffer size and position, fed a sequence of session
 * states.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IPipelineStage : IContentSession, IElementNode3, IDisposable, IXnvSource
{
	int GetBufferSize();

	void SetBufferSize(int size);

	int GetPosition();

	void SetPosition(int position);

	void Feed(IEnumerable<ISessionState> states);
}
