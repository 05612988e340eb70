/// <summary>
/// Abstract base that formats a string value within a FormatContext and combines two IPattern
/// values into a string.
/// </summary>
internal abstract class NodeProcessor
{
    public abstract string FormatValue(string value, FormatContext context);
    public abstract string CombinePatterns(IPattern first, IPattern second, bool flag);
}
