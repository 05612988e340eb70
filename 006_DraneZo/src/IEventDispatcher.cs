/*
 * Dispatcher with start, stop and pause calls, a state getter, and a Dispatch call that takes a
 * renderer, a parser context, render items and links, plus a flush flag.
 */
using System.Collections.Generic;


internal interface IEventDispatcher {
  void Dispatch ( ITextRenderer2 renderer, IParserContext context, List<IRenderItem> items, bool flush, List<IRenderLink> links) ; 
  IRenderState2 GetState   (                                                    ) ; 
  void Start    (                                                   ) ; 
  void Stop     (                                                  ) ; 
  void Pause               (                                                    ) ; 
}
