/*
 * Applies CSS font values from imported HTML to a Font. SetFont splits a shorthand value on spaces
 * and routes each token through the checks in a fixed order (style, then weight, then size) and
 * treats anything left over as a family name, so a token that passes an earlier check never
 * reaches a later one. Weight tokens only set or clear bold. Sizes are converted to points and
 * kept only within 1 to 409. The other helpers map legacy HTML size numbers and CSS size keywords
 * to points or ratios.
 */
using System;
using System.Text.RegularExpressions;
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// HTML 字体导入工具类
    /// </summary>
    internal class HtmlImpFontUtil
    {
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="font"></param>
        /// <param name="tempVal"></param>
        public static void SetFont( Font font, string tempVal )
        {

            // A value with no space is ignored entirely, so a single token such as "bold" or
            // "Arial" changes nothing here.
            int start = tempVal.IndexOf( ' ' );
            if ( start != -1 )
            {
                // Double spaces produce empty tokens; these fail every check and reach
                // SetFontName, which returns on empty input.
                string[] str = tempVal.Split( ' ' );

                for ( int i = 0; i < str.Length; i++ )
                {
                    string string1 = str[i];

                    // Each family-name token is applied in turn, so the last one SetFontName
                    // accepts is kept. For "Arial, sans-serif" the tokens are "Arial," and
                    // "sans-serif", and the result is "sans-serif". A name ending in "in", "em",
                    // "pt" or "px" is sent to SetFontSize instead.
                    if ( IsFontStyle( string1 ) )
                    {
                        SetFontStyle( font, string1 );
                    }
                    else if ( IsFontWeight( string1 ) )
                    {
                        SetFontWeight( font, string1 );
                    }
                    else if ( IsFontSize( string1 ) )
                    {
                        SetFontSize( font, string1 );
                    }
                    else
                    {
                        SetFontName( string1, @font );
                    }
                }

            }
        }
        /// <summary>
        /// 判断是否字体大小
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsFontSize( string val )
        {
            // Unit suffixes are matched case-sensitively, while FontSizeIsText lowercases its
            // input, so "12PT" fails but "Large" passes.
            if ( val.EndsWith( "pt" ) || val.EndsWith( "px" ) ||
                val.EndsWith( "in" ) || val.EndsWith( "%" ) || val.EndsWith( "em" ) ||
                FontSizeIsText( val ) )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是否字体样式
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsFontStyle( string val )
        {
            if ( "italic".Equals( val ) || "oblique".Equals( val ) )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是否字体权重
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsFontWeight( string val )
        {
            // Only exact hundreds count as numeric weights. "normal" and "inherit" are not listed,
            // so SetFont passes them to SetFontName, which skips "inherit" but would set the name
            // to "normal".
            switch ( val )
            {
                case "bold":
                case "bolder":
                case "lighter":
                case "100":
                case "200":
                case "300":
                case "400":
                case "500":
                case "600":
                case "700":
                case "800":
                case "900":
                    return true;
                default:
                    return false;
            }
        }
        public static void SetFontStyle( Font font, string tempVal )
        {
            // Any value other than italic or oblique clears italic.
            font.IsItalic = tempVal.Equals( "italic" ) || tempVal.Equals( "oblique" );
        }

        public static void SetFontWeight( Font font, string weight )
        {
            // "inherit" leaves the current bold state unchanged.
            if ( "inherit".Equals( weight ) )
            {
                return;
            }
            else if ( weight.IndexOf( "bold" ) != -1 )
            {
                font.IsBold = true;
            }
            else if ( weight == "plain" )
            {
                font.IsBold = false;
            }
            else if ( weight == "normal" )
            {
                font.IsBold = false;
            }
            else
            {
                if ( NumberHelper.IsNumber( weight ) )
                {

                    try
                    {
                        // 700 is the threshold: "600" clears bold and "700" sets it. A parse
                        // failure also clears it.
                        font.IsBold = ( OpenXMLUtil.ParseInt( weight ) >= 700 );

                    }
                    catch
                    {
                        font.IsBold = false;
                    }
                }
                else
                {
                    font.IsBold = false;
                }
            }
        }

        public static void SetFontSize( Font font, string tempVal )
        {
            // The current size is passed in as the base for the conversion. A result outside 1 to
            // 409 is discarded and the existing size stays.
            double size = HTMLUtil.ToHtmlPtSize( font.DoubleSize, tempVal, 0 );
            if ( size >= 1d
                && size <= 409d )
            {
                font.DoubleSize = size;
            }
        }

        public static bool FontSizeIsNumber( string src )
        {
            // "1" to "7" are the legacy HTML size steps; any other value is accepted if
            // NumberHelper treats it as a number.
            switch ( src )
            {
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                    return true;
                default:

                    return NumberHelper.IsNumber( src );
            }
        }
        /// <summary>
        /// Type 1 takes the number as points. Type 0 maps 1 to 7 through the step table and
        /// converts larger values from pixels. Any other type converts from pixels. For example,
        /// "3" with type 0 gives 12, while "2.5" with type 0 hits the inner default and gives 10.
        /// </summary>
        public static double FontSizeByNumber( string src, int type )
        {
            double size = OpenXMLUtil.ParseDouble( src );
            switch ( type )
            {
                case 1:
                    return size;
                case 0:

                    if ( size > 7 )
                    {
                        return UnitHelper.PxToPt( size, UnitHelper.DPI );
                    }
                    switch ( src )
                    {
                        case "1":
                            return 7.5f;
                        case "2":
                            return 10;
                        case "3":
                            return 12;
                        case "4":
                            return 13.5f;
                        case "5":
                            return 18;
                        case "6":
                            return 24;
                        case "7":
                            return 36;
                        default:
                            return 10;
                    }
                default:
                    return UnitHelper.PxToPt( size, UnitHelper.DPI );
            }
        }

        public static bool FontSizeIsText( string src )
        {
            // The keyword comparison is case-insensitive.
            switch ( src.ToLower() )
            {
                case "xx-small":
                case "x-small":
                case "small":
                case "medium":
                case "large":
                case "x-large":
                case "xx-large":
                //增加对larger与smaller字体大小的有效性检查
                case "larger":
                case "smaller":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Ratios are relative to 10, so "large" gives 1.8 and "smaller" gives 0.75. Unknown
        /// keywords give 1, leaving the size unchanged.
        /// </summary>
        public static double FontSizeRatio( string src )
        {
            switch ( src.ToLower() )
            {
                case "xx-small":
                    return 8.0 / 10;
                case "x-small":
                    return 1;
                case "small":
                    return 12.0 / 10;
                case "medium":
                    return 14.0 / 10;
                case "large":
                    return 18.0 / 10;
                case "x-large":
                    return 24.0 / 10;
                case "xx-large":
                    return 36.0 / 10;
                case "larger":
                    return 12.0 / 10;
                case "smaller":
                    return 7.5 / 10;
                default:
                    return 1;
            }
        }

        public static void SetFontName( string str, Font font )
        {

            // This rejects empty names, names over 30 characters, anything with parentheses such
            // as function values, and "--" custom-property references.
            if ( string.IsNullOrEmpty( str ) ||
                str.Length > 30 ||
                str.IndexOf( '(' ) >= 0 || str.IndexOf( ')' ) >= 0 ||
                str.IndexOf( "--" ) >= 0 )//字体有css变量的问题
            {
                return;
            }

            // Quotes are removed so that quoted family names match unquoted ones.
            str = str.Replace( "\"", "" ).Replace( "'", "" );
            // When a newline is present, every whitespace run collapses to one space, so a family
            // name split across lines becomes a single line.
            if ( str.IndexOf( '\n' ) != -1 )
            {
                Regex regEx = new Regex( "[\\s]+" );
                str = regEx.Replace( str, " " );
            }
            //WEB的CSS字体设定是以 "," 为分割符 
            string[] ss = str.Split( ',' );
            string currentFontName = str;
            // Only the first family of a comma list is used; "Arial,Helvetica" yields "Arial",
            // with no trimming of spaces.
            if ( ss.Length > 1 )
            {
                currentFontName = ss[0]; //获得第一
            }

            // "monospace" and "inherit" leave the name unchanged, while other generic families
            // such as "serif" are assigned as they are.
            switch ( currentFontName )
            {
                case "monospace":
                case "inherit":
                    return;
                default:
                    font.Name = currentFontName;
                    break;
            }
        }
    }
}
