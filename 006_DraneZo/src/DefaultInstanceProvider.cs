/*
 * Exposes one shared provider instance, created during type initialization and returned by every
 * GetInstance call.
 */
using System.Collections.Immutable;

internal sealed class DefaultInstanceProvider : ValueWrapperFactory<StyleSnapshot2>
{
private static readonly DefaultInstanceProvider instance = new DefaultInstanceProvider();
internal static DefaultInstanceProvider GetInstance() {
return instance;
}
}
