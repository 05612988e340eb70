using System;

/// <summary>
/// Token kinds for the CSS tokenizer. No member has the value 0, so default(Types) matches none of
/// them; EOF is -1.
/// </summary>
enum Types
{
    EOF				=-1,			//end of token list.
    Whitespace		=1,			//whitespace ' ', '\n', '\r', '\f', '\t'
    String			=2,			//strings: "..", '..'
    BadString		=3,			//strings: string with newline ("", ''), bad url-token;
    Hash			=4,			//#xxx..
    Delimiter		=5,			//$ = /  ? @ |
    /// <summary>
    /// Attribute match operators get their own kinds instead of being reported as Delimiter.
    /// </summary>
    SuffixMatch		=6,			//$=
    LeftParenthesis	=7,			//(
    RightParenthesis= 8,		//)
    SubstringMatch	=9,			//*=
    Number			=10,		//1e17
    Dimension		=11,		//10px, 0.3in..
    Percentage		=12,		//20%
    Comma			=13,		//,
    Ident			=14,		//..., -sdf..., /* ... */
    Function		=15,		//..., -sdf..., /* ... */ ( ...(otherwise) , (url(...
    AtKeyword		=16,		// @...
    Url				=17,		//normal url-token url(""), url()
    BadUrl			=18,		//bad url-token url("sdf), url(sdf) and url(sdf sdf..) and others
    CDC				=19,		//-->
    CDO				=20,		//<!--
    Comment			=21,		/* ...*/
    Column			=22,		//||
    Semicolon		=23,		//;
    Colon			=24,		//:
    LeftSquareBracket = 25, 	//[
    RightSquareBracket = 26,	//]
    PrefixMatch		=27,		//^=
    LeftCurlyBracket =  28,		//{
    RightCurlyBracket = 29,		//}
    UnicodeRange      = 30,		//U+F301-123
    DashMatch		  = 31,		//|=
    IncludeMatch      = 32,		//~=
}
