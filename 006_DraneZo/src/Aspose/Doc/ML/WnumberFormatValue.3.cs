/*
 * Lists number formats. Each member carries a lower camel-case string in a System.ComponentModel
 * Description attribute that differs from its C# name: Upper_roman carries "upperRoman" and
 * Hebrew_1 carries "hebrew1". Code that compares by member name and code that reads the
 * Description through reflection therefore see different text for the same member. Members take
 * implicit values from 0, so Decimal is 0 and NullValue, the last of 62 members, is 61. Inserting
 * a member shifts the value of every member after it.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WnumberFormatValue
{
	/// <summary>
	/// Decimal is value 0, so default(WnumberFormatValue) yields Decimal rather than NullValue.
	/// </summary>
	[Description("decimal")]
	Decimal,
	[Description("upperRoman")]
	Upper_roman,
	[Description("lowerRoman")]
	Lower_roman,
	[Description("upperLetter")]
	Upper_letter,
	[Description("lowerLetter")]
	Lower_letter,
	[Description("ordinal")]
	Ordinal,
	[Description("cardinalText")]
	Cardinal_text,
	[Description("ordinalText")]
	Ordinal_text,
	[Description("hex")]
	Hex,
	[Description("chicago")]
	Chicago,
	[Description("ideographDigital")]
	Ideograph_digital,
	[Description("japaneseCounting")]
	Japanese_counting,
	[Description("aiueo")]
	Aiueo,
	[Description("iroha")]
	Iroha,
	[Description("decimalFullWidth")]
	Decimal_full_width,
	[Description("decimalHalfWidth")]
	Decimal_half_width,
	[Description("japaneseLegal")]
	Japanese_legal,
	[Description("japaneseDigitalTenThousand")]
	Japanese_digital_ten_thousand,
	[Description("decimalEnclosedCircle")]
	Decimal_enclosed_circle,
	/// <summary>
	/// Decimal_full_width2 (value 19) carries "decimalFullWidth2", a separate string from the
	/// "decimalFullWidth" of Decimal_full_width (value 14), so no two members share a Description.
	/// </summary>
	[Description("decimalFullWidth2")]
	Decimal_full_width2,
	[Description("aiueoFullWidth")]
	Aiueo_full_width,
	[Description("irohaFullWidth")]
	Iroha_full_width,
	[Description("decimalZero")]
	Decimal_zero,
	[Description("bullet")]
	Bullet,
	[Description("ganada")]
	Ganada,
	[Description("chosung")]
	Chosung,
	[Description("decimalEnclosedFullstop")]
	Decimal_enclosed_fullstop,
	[Description("decimalEnclosedParen")]
	Decimal_enclosed_paren,
	[Description("decimalEnclosedCircleChinese")]
	Decimal_enclosed_circle_chinese,
	[Description("ideographEnclosedCircle")]
	Ideograph_enclosed_circle,
	[Description("ideographTraditional")]
	Ideograph_traditional,
	[Description("ideographZodiac")]
	Ideograph_zodiac,
	[Description("ideographZodiacTraditional")]
	Ideograph_zodiac_traditional,
	[Description("taiwaneseCounting")]
	Taiwanese_counting,
	[Description("ideographLegalTraditional")]
	Ideograph_legal_traditional,
	[Description("taiwaneseCountingThousand")]
	Taiwanese_counting_thousand,
	[Description("taiwaneseDigital")]
	Taiwanese_digital,
	[Description("chineseCounting")]
	Chinese_counting,
	[Description("chineseLegalSimplified")]
	Chinese_legal_simplified,
	[Description("chineseCountingThousand")]
	Chinese_counting_thousand,
	[Description("chineseNotImpl")]
	Chinese_not_impl,
	[Description("koreanDigital")]
	Korean_digital,
	[Description("koreanCounting")]
	Korean_counting,
	[Description("koreanLegal")]
	Korean_legal,
	[Description("koreanDigital2")]
	Korean_digital2,
	[Description("vietnameseCounting")]
	Vietnamese_counting,
	[Description("russianLower")]
	Russian_lower,
	[Description("russianUpper")]
	Russian_upper,
	/// <summary>
	/// None (value 48) is an ordinary member whose Description is "none". It is distinct from
	/// NullValue, so an unset format and an explicit "none" stay apart.
	/// </summary>
	[Description("none")]
	None,
	[Description("numberInDash")]
	Number_in_dash,
	[Description("hebrew1")]
	Hebrew_1,
	[Description("hebrew2")]
	Hebrew_2,
	[Description("arabicAlpha")]
	Arabic_alpha,
	[Description("arabicAbjad")]
	Arabic_abjad,
	[Description("hindiVowels")]
	Hindi_vowels,
	[Description("hindiConsonants")]
	Hindi_consonants,
	[Description("hindiNumbers")]
	Hindi_numbers,
	[Description("hindiCounting")]
	Hindi_counting,
	[Description("thaiLetters")]
	Thai_letters,
	[Description("thaiNumbers")]
	Thai_numbers,
	[Description("thaiCounting")]
	Thai_counting,
	/// <summary>
	/// NullValue closes the list at 61, as in the other Description-tagged enums in this namespace.
	/// Its "null value" is the only Description here that contains a space.
	/// </summary>
	[Description("null value")]
	NullValue
}
