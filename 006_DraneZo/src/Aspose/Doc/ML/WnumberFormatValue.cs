/*
 * Lists number formats as enum members, each tagged with a System.ComponentModel Description
 * attribute. For every member but NullValue, the text is the member name with the underscores
 * dropped and the first letter lowercased: Upper_roman gives "upperRoman", and
 * Japanese_digital_ten_thousand gives "japaneseDigitalTenThousand". Members take implicit values 0
 * to 61 in declaration order, so inserting or reordering a member shifts the number of every
 * member after it.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WnumberFormatValue
{
	/// <summary>
	/// Decimal is value 0, so an unassigned field or default(WnumberFormatValue) reads as Decimal,
	/// not None or NullValue.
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
	/// Decimal_full_width2 (19) keeps its trailing digit in the text "decimalFullWidth2", as do
	/// Korean_digital2 (44) and Hebrew_1 (50, "hebrew1").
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
	/// None is value 48 with its own text "none", and it is a separate member from NullValue.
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
	/// NullValue is last, at value 61. Its text "null value" contains a space and breaks the
	/// camelCase rule, so matching it by text needs that exact string.
	/// </summary>
	[Description("null value")]
	NullValue
}
