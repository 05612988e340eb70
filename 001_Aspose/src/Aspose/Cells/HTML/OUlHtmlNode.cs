/*
 * Node that HtmlNodeData.CreateNode makes for the Ol and UL tag types, adding CountOfLi and
 * Merged.
 */
namespace Aspose.Cells.HTML
{
    class OUlHtmlNode:HtmlNodeData
    {
        internal int CountOfLi;
        internal bool Merged = false;
        internal OUlHtmlNode(HtmlNodeType nodeType, HtmlTagType tagType, string name):base(nodeType,tagType ,name)
        { 
        }
    }
}
