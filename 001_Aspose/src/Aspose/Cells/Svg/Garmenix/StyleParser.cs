/*
 * Parses CSS text into a selector-to-body table and gathers the bodies that match a
 * space-separated class list; ReadCss must fill the table before GetClass can find anything.
 */
using System;
using System.Collections;

namespace Aspose.Cells.Svg.Garmenix
{
    internal class StyleParser
    {
        internal Hashtable cssStyles = new Hashtable();

        internal void ReadCss(string style)
        {
            // Splitting on '}' then '{' keeps the first body for each selector text; repeats are
            // ignored and blocks without '{' are skipped.
            var cssBlocks = style.Split('}');

            foreach (var cssBlock in cssBlocks)
            {
                var st = cssBlock.Split('{');
                if (st.Length > 1)
                {
                    if (!cssStyles.ContainsKey(st[0].Trim()))
                    {
                        cssStyles.Add(st[0].Trim(), st[1].Trim());
                    }
                }
            }
        }


        /// <summary>
        /// Only keys starting with '.' are examined; a comma group like '.a, .b' matches the class
        /// list 'b x' and contributes its body followed by ';'.
        /// </summary>
        internal string GetClass(string classIds)
        {
            var idsArray = classIds.Split(' ');
            var resultStyle = string.Empty;

            foreach (var cssName in cssStyles.Keys)
            {
                var cssClass = cssName.ToString();
                var classes = cssClass.Split(',');
                if (cssClass.StartsWith("."))
                {
                    foreach (var name in idsArray)
                    {
                        var n = string.Format(".{0}", name.Trim());

                        foreach (var s in classes)
                        {
                            var n1 = s.Replace(",", "").Trim();

                            if (n1 == n)
                            {
                                resultStyle += cssStyles[cssName] + ";";
                            }
                        }
                    }
                }
            }

            return resultStyle;
        }
    }
}
