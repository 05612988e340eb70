/// <summary>
/// Try-pattern error handler: it returns whether it handled the exception for a node kind and
/// passes the outcome out through result.
/// </summary>
internal interface IErrorHandler2 {
	bool TryHandle(NodeKind3 kind, System.Exception exception, out ErrorResult result);
}
