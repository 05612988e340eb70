using System.Collections.Generic;
using System.Linq;

namespace PubMethod
{
    /// <summary>
    /// 页码串处理。页码串形如 "1,3-5"；';' 分隔各组（每组一个输出文件）。
    /// </summary>
    public class Fpagenum
    {
        /// <summary>页码串转页码列表（count 为总页数，-1 表示不限）；格式错误时为 null。</summary>
        public static List<int> GetPage(string pageSet, int count)
        {
            return global::Util.GetPage(pageSet, count);
        }

        /// <summary>整理页码串：逐组（';' 分隔，组保留）去重、排序（bSort）并把连续页码合成 "a-b"。不能解析时原样返回。</summary>
        public static string strMergeNum(string pageSet, bool bSort)
        {
            if (string.IsNullOrEmpty(pageSet))
            {
                return pageSet;
            }
            if (pageSet.Contains(";"))
            {
                return string.Join(";", pageSet.Split(';').Select(g => strMergeNum(g, bSort)));
            }
            List<int> pages = GetPage(pageSet, -1);
            if (pages == null || pages.Count == 0)
            {
                return pageSet;
            }
            if (bSort)
            {
                pages = pages.Distinct().OrderBy(p => p).ToList();
            }
            List<string> parts = new List<string>();
            int start = pages[0], prev = pages[0];
            for (int i = 1; i <= pages.Count; i++)
            {
                if (i < pages.Count && pages[i] == prev + 1)
                {
                    prev = pages[i];
                    continue;
                }
                parts.Add(start == prev ? start.ToString() : start + "-" + prev);
                if (i < pages.Count)
                {
                    start = prev = pages[i];
                }
            }
            return string.Join(",", parts);
        }

        /// <summary>1..nPageCount 中不在页码串里的页码（合成后的页码串）；页码串为空时为空串。</summary>
        public static string numberDeduction(string pageSet, int nPageCount)
        {
            if (string.IsNullOrEmpty(pageSet))
            {
                return string.Empty;
            }
            List<int> pages = GetPage(pageSet.Replace(';', ','), nPageCount) ?? new List<int>();
            List<int> rest = Enumerable.Range(1, System.Math.Max(0, nPageCount)).Where(p => !pages.Contains(p)).ToList();
            if (rest.Count == 0)
            {
                return string.Empty;
            }
            return strMergeNum(string.Join(",", rest), true);
        }
    }
}
