/*
 * Async contract around OpenAIContext: store one together with a string, set one directly or from
 * a string, remove by string with a boolean result, and read one synchronously through GetContext;
 * each async method takes a nullable CancellationToken.
 */
using System.Threading.Tasks;
using System.Threading;
using DraneZo.AI;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IOpenAiClient {
    Task StoreContext(string p0, OpenAIContext p1, CancellationToken? p2);
    Task SetContext(OpenAIContext p0, CancellationToken? p1);
    Task SetContext(string p0, CancellationToken? p1);
    Task<bool> RemoveContext(string p0, CancellationToken? p1);
    OpenAIContext GetContext();
}
