/*
 * Turns a content item into markup, either as a returned string or written to a TextWriter; both
 * forms take nothing extra, options, an indent flag, options with indent, or a markup filter.
 */
using System.IO;


using System.Xml.XPath;

using DraneZo.Text;

interface IXmlSerializer {
  string Serialize ( ContentItem item                   ) ; 
  string Serialize ( ContentItem item, ILongValued options       ) ; 
  string Serialize ( ContentItem item, bool indent          ) ; 
  string Serialize ( ContentItem item, ILongValued options, bool indent ) ; 
  string Serialize ( ContentItem item, IMarkupFilter filter      ) ; 
  /// <summary>
  /// Each Write overload mirrors a Serialize overload with a TextWriter added.
  /// </summary>
  void Write  ( ContentItem item, TextWriter writer                   ) ; 
  void Write  ( ContentItem item, TextWriter writer, ILongValued options       ) ; 
  void Write  ( ContentItem item, TextWriter writer, bool indent          ) ; 
  void Write  ( ContentItem item, TextWriter writer, ILongValued options, bool indent ) ; 
  void Write  ( ContentItem item, TextWriter writer, IMarkupFilter filter      ) ; 
}
