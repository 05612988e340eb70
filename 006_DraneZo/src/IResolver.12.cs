/// <summary>
/// Resolves one ykw request into a uae result.
/// </summary>
internal interface IResolver
{
    uae Resolve(ykw request);
}
