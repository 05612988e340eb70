/*
 * Style registry contract, enumerable as string-keyed fcb pairs, that holds one nh style for each
 * of eleven document parts, each with a getter and a setter.
 */
#nullable disable
using System.Collections.Generic;

namespace DraneZo;

/// <summary>
/// Listing both the generic and the non-generic IEnumerable lets foreach and LINQ run over the
/// name-to-fcb pairs.
/// </summary>
internal interface IStyleRegistry :
  jtz,
  sjm,
  fcb,
  aabl,
  IEnumerable<KeyValuePair<string, fcb>>,
  System.Collections.IEnumerable
{
  nh GetParagraphStyle();

  void SetParagraphStyle(nh arg0);

  nh GetCharacterStyle();

  void SetCharacterStyle(nh arg0);

  nh GetTableStyle();

  void SetTableStyle(nh arg0);

  nh GetNumberingStyle();

  void SetNumberingStyle(nh arg0);

  nh GetSectionStyle();

  void SetSectionStyle(nh arg0);

  nh GetHeaderStyle();

  void SetHeaderStyle(nh arg0);

  nh GetFooterStyle();

  void SetFooterStyle(nh arg0);

  nh GetFootnoteStyle();

  void SetFootnoteStyle(nh arg0);

  nh GetEndnoteStyle();

  void SetEndnoteStyle(nh arg0);

  nh GetCommentStyle();

  void SetCommentStyle(nh arg0);

  nh GetFrameStyle();

  void SetFrameStyle(nh arg0);
}
