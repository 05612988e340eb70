/// <summary>
/// Generic handler constrained to reference types, offering a single Release call.
/// </summary>
internal interface IDisposalHandler<T0> where T0 : class {void Release();
}
