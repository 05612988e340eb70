/*
 * Asynchronous thread client. CreateThreadAsync sends a message list and yields a string,
 * DeleteThreadAsync takes a thread id, and CancelRunAsync takes only a nullable token.
 */
using System;using System.Collections.Generic;using Shqsj=System.Threading.Tasks;
internal interface IThreadClient{Shqsj.Task<string>CreateThreadAsync(List<DraneZo.AI.ThreadMessageCreateRequest>messages,System.Threading.CancellationToken?cancellationToken);
Shqsj.Task DeleteThreadAsync(string threadId,System.Threading.CancellationToken?cancellationToken);
Shqsj.Task CancelRunAsync(System.Threading.CancellationToken?cancellationToken);}
