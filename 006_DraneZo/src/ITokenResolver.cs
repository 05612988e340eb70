/// <summary>
/// Tries to resolve a token on a Canvas into a ProcessResult.
/// </summary>
internal interface ITokenResolver
{
    bool TryResolve(Canvas canvas, object token, out ProcessResult result);
}
