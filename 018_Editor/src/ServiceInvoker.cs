/*
 * Hands a document or load options, together with a flag, to a cached invoker, identifying the
 * target operation by a fixed string key.
 */
using ZenbeMex;
using ZenbeMex.Loading;

static class ServiceInvoker
{
    internal static void ConfigureDocument(Document document, bool flag)
    {
        // The argument order, object first and flag second, is what the invoked target receives.
        object[] args = new object[2];
        args[0] = document;
        args[1] = flag;
        ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "V51#dTgGNS", args);
    }

    internal static void ConfigureLoadOptions(LoadOptions loadOptions, bool flag)
    {
        object[] args = new object[2];
        args[0] = loadOptions;
        args[1] = flag;
        ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "V51#dTgPT3", args);
    }
}
