/*
 * Channel contract with owner, endpoint and state queries, change subscription, asynchronous send
 * split into BeginSend and EndSend, bulk object send, effect dispatch, close and clone.
 */
using System;
using System.Collections.Generic;

internal interface IRequestChannel
{
	IOwner GetOwner();

	string GetEndpoint();

	bool IsOpen();

	bool IsConnected();

	void Subscribe(ChangeHandler2 handler);

	void Unsubscribe(ChangeHandler2 handler);

	IAsyncResult BeginSend(IRequest request);

	void EndSend(IRequest request);

	void Close();

	void Send(List<IPdfObject> objects);

	void Dispatch(IEffect effect);

	bool IsRunning();

	bool IsReady();

	DraneZo.Operator GetOperator(int index);

	IRequestChannel Clone();
}
