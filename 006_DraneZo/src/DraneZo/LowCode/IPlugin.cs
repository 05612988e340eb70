/*
 * Declares a plugin that processes the given options into a result container.
 */
namespace DraneZo.LowCode
{
    public interface IPlugin
    {
        ResultContainer Process(IPluginOptions options);
    }
}
