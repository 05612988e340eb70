namespace DraneZo.LowCode
{
    /// <summary>
    ///  Plugin
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Process operation
        /// </summary>
        /// <param name="options">The processing options</param>
        /// <returns>Operation result container</returns>
        ResultContainer Process(IPluginOptions options);
    }
}
