/*
 * Feeds the session's input queue to the owner controller, while Dispatch offers items to the
 * shared blocking queue. The constructor sets the session before it creates the owner with this
 * instance. Refresh receives items until it gets an end item or one for which the owner's Contains
 * is false, yielding in between. An interruption ends it quietly, and the owner is reset on every
 * exit.
 */
using System;
using System.IO;
using System.Threading;

internal class ResultDispatcher : ContentHandler
{
  private readonly BlockingQueue<SizedItem> resultQueue;

  public ResultDispatcher(ResourceBase3 session, BlockingQueue<SizedItem> queue)
  {
    SetSession(session);
    SetOwner(new TextDocumentController(this));
    resultQueue = queue;
  }

  internal BlockingQueue<SizedItem> ResultQueue()
  {
    return resultQueue;
  }

  public override void Refresh()
  {
    try
    {
      while (true)
      {
        IBinaryData item = GetSession().GetInputQueue().Receive();
        if (item.IsEnd())
          return;
        if (!GetOwner().Contains(item))
          return;
        Thread.Sleep(0);
      }
    }
    catch (ThreadInterruptedException)
    {
      return;
    }
    catch (IOException ex)
    {
      throw new Exception(ex.Message, ex);
    }
    finally
    {
      GetOwner().Reset();
    }
  }

  internal override void OnError(Exception error)
  {
    DocumentLoader2 loader = GetSession() as DocumentLoader2;
    if (loader == null)
      return;
    // Sessions that are not a DocumentLoader2 drop errors; otherwise errors are rethrown unless
    // the request collects them.
    if (!loader.GetRequest().CollectsErrors())
      throw error;
    loader.GetRequest().GetErrors().Add(error);
  }

  internal override void Dispatch(SizedItem item)
  {
    try
    {
      ResultQueue().Offer(item);
    }
    catch (ThreadInterruptedException ex)
    {
      throw new Exception(StringDecoder2.GetString(1581242458), ex);
    }
  }
}
