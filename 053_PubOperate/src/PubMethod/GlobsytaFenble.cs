namespace PubMethod
{
    /// <summary>
    /// 全局设置：海外版时输出目录名带任务名和产品名。
    /// </summary>
    public class GlobsytaFenble
    {
        public static bool bIsOverseas = false;
        public static string strTaskName = string.Empty;
        public static string strProductName = string.Empty;
    }
}
