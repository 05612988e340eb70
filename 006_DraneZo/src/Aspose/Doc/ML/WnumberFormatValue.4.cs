using System;
using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WnumberFormatValue
	/// 
	/// </summary>
	internal enum WnumberFormatValue
	{
		/// <summary>
		/// decimal
		/// 
		/// </summary>
		[Description("decimal")]
		Decimal,
		/// <summary>
		/// upperRoman
		/// 
		/// </summary>
		[Description("upperRoman")]
		Upper_roman,
		/// <summary>
		/// lowerRoman
		/// 
		/// </summary>
		[Description("lowerRoman")]
		Lower_roman,
		/// <summary>
		/// upperLetter
		/// 
		/// </summary>
		[Description("upperLetter")]
		Upper_letter,
		/// <summary>
		/// lowerLetter
		/// 
		/// </summary>
		[Description("lowerLetter")]
		Lower_letter,
		/// <summary>
		/// ordinal
		/// 
		/// </summary>
		[Description("ordinal")]
		Ordinal,
		/// <summary>
		/// cardinalText
		/// 
		/// </summary>
		[Description("cardinalText")]
		Cardinal_text,
		/// <summary>
		/// ordinalText
		/// 
		/// </summary>
		[Description("ordinalText")]
		Ordinal_text,
		/// <summary>
		/// hex
		/// 
		/// </summary>
		[Description("hex")]
		Hex,
		/// <summary>
		/// chicago
		/// 
		/// </summary>
		[Description("chicago")]
		Chicago,
		/// <summary>
		/// ideographDigital
		/// 
		/// </summary>
		[Description("ideographDigital")]
		Ideograph_digital,
		/// <summary>
		/// japaneseCounting
		/// 
		/// </summary>
		[Description("japaneseCounting")]
		Japanese_counting,
		/// <summary>
		/// aiueo
		/// 
		/// </summary>
		[Description("aiueo")]
		Aiueo,
		/// <summary>
		/// iroha
		/// 
		/// </summary>
		[Description("iroha")]
		Iroha,
		/// <summary>
		/// decimalFullWidth
		/// 
		/// </summary>
		[Description("decimalFullWidth")]
		Decimal_full_width,
		/// <summary>
		/// decimalHalfWidth
		/// 
		/// </summary>
		[Description("decimalHalfWidth")]
		Decimal_half_width,
		/// <summary>
		/// japaneseLegal
		/// 
		/// </summary>
		[Description("japaneseLegal")]
		Japanese_legal,
		/// <summary>
		/// japaneseDigitalTenThousand
		/// 
		/// </summary>
		[Description("japaneseDigitalTenThousand")]
		Japanese_digital_ten_thousand,
		/// <summary>
		/// decimalEnclosedCircle
		/// 
		/// </summary>
		[Description("decimalEnclosedCircle")]
		Decimal_enclosed_circle,
		/// <summary>
		/// decimalFullWidth2
		/// 
		/// </summary>
		[Description("decimalFullWidth2")]
		Decimal_full_width2,
		/// <summary>
		/// aiueoFullWidth
		/// 
		/// </summary>
		[Description("aiueoFullWidth")]
		Aiueo_full_width,
		/// <summary>
		/// irohaFullWidth
		/// 
		/// </summary>
		[Description("irohaFullWidth")]
		Iroha_full_width,
		/// <summary>
		/// decimalZero
		/// 
		/// </summary>
		[Description("decimalZero")]
		Decimal_zero,
		/// <summary>
		/// bullet
		/// 
		/// </summary>
		[Description("bullet")]
		Bullet,
		/// <summary>
		/// ganada
		/// 
		/// </summary>
		[Description("ganada")]
		Ganada,
		/// <summary>
		/// chosung
		/// 
		/// </summary>
		[Description("chosung")]
		Chosung,
		/// <summary>
		/// decimalEnclosedFullstop
		/// 
		/// </summary>
		[Description("decimalEnclosedFullstop")]
		Decimal_enclosed_fullstop,
		/// <summary>
		/// decimalEnclosedParen
		/// 
		/// </summary>
		[Description("decimalEnclosedParen")]
		Decimal_enclosed_paren,
		/// <summary>
		/// decimalEnclosedCircleChinese
		/// 
		/// </summary>
		[Description("decimalEnclosedCircleChinese")]
		Decimal_enclosed_circle_chinese,
		/// <summary>
		/// ideographEnclosedCircle
		/// 
		/// </summary>
		[Description("ideographEnclosedCircle")]
		Ideograph_enclosed_circle,
		/// <summary>
		/// ideographTraditional
		/// 
		/// </summary>
		[Description("ideographTraditional")]
		Ideograph_traditional,
		/// <summary>
		/// ideographZodiac
		/// 
		/// </summary>
		[Description("ideographZodiac")]
		Ideograph_zodiac,
		/// <summary>
		/// ideographZodiacTraditional
		/// 
		/// </summary>
		[Description("ideographZodiacTraditional")]
		Ideograph_zodiac_traditional,
		/// <summary>
		/// taiwaneseCounting
		/// 
		/// </summary>
		[Description("taiwaneseCounting")]
		Taiwanese_counting,
		/// <summary>
		/// ideographLegalTraditional
		/// 
		/// </summary>
		[Description("ideographLegalTraditional")]
		Ideograph_legal_traditional,
		/// <summary>
		/// taiwaneseCountingThousand
		/// 
		/// </summary>
		[Description("taiwaneseCountingThousand")]
		Taiwanese_counting_thousand,
		/// <summary>
		/// taiwaneseDigital
		/// 
		/// </summary>
		[Description("taiwaneseDigital")]
		Taiwanese_digital,
		/// <summary>
		/// chineseCounting
		/// 
		/// </summary>
		[Description("chineseCounting")]
		Chinese_counting,
		/// <summary>
		/// chineseLegalSimplified
		/// 
		/// </summary>
		[Description("chineseLegalSimplified")]
		Chinese_legal_simplified,
		/// <summary>
		/// chineseCountingThousand
		/// 
		/// </summary>
		[Description("chineseCountingThousand")]
		Chinese_counting_thousand,
		/// <summary>
		/// chineseNotImpl
		/// 
		/// </summary>
		[Description("chineseNotImpl")]
		Chinese_not_impl,
		/// <summary>
		/// koreanDigital
		/// 
		/// </summary>
		[Description("koreanDigital")]
		Korean_digital,
		/// <summary>
		/// koreanCounting
		/// 
		/// </summary>
		[Description("koreanCounting")]
		Korean_counting,
		/// <summary>
		/// koreanLegal
		/// 
		/// </summary>
		[Description("koreanLegal")]
		Korean_legal,
		/// <summary>
		/// koreanDigital2
		/// 
		/// </summary>
		[Description("koreanDigital2")]
		Korean_digital2,
		/// <summary>
		/// vietnameseCounting
		/// 
		/// </summary>
		[Description("vietnameseCounting")]
		Vietnamese_counting,
		/// <summary>
		/// russianLower
		/// 
		/// </summary>
		[Description("russianLower")]
		Russian_lower,
		/// <summary>
		/// russianUpper
		/// 
		/// </summary>
		[Description("russianUpper")]
		Russian_upper,
		/// <summary>
		/// none
		/// 
		/// </summary>
		[Description("none")]
		None,
		/// <summary>
		/// numberInDash
		/// 
		/// </summary>
		[Description("numberInDash")]
		Number_in_dash,
		/// <summary>
		/// hebrew1
		/// 
		/// </summary>
		[Description("hebrew1")]
		Hebrew_1,
		/// <summary>
		/// hebrew2
		/// 
		/// </summary>
		[Description("hebrew2")]
		Hebrew_2,
		/// <summary>
		/// arabicAlpha
		/// 
		/// </summary>
		[Description("arabicAlpha")]
		Arabic_alpha,
		/// <summary>
		/// arabicAbjad
		/// 
		/// </summary>
		[Description("arabicAbjad")]
		Arabic_abjad,
		/// <summary>
		/// hindiVowels
		/// 
		/// </summary>
		[Description("hindiVowels")]
		Hindi_vowels,
		/// <summary>
		/// hindiConsonants
		/// 
		/// </summary>
		[Description("hindiConsonants")]
		Hindi_consonants,
		/// <summary>
		/// hindiNumbers
		/// 
		/// </summary>
		[Description("hindiNumbers")]
		Hindi_numbers,
		/// <summary>
		/// hindiCounting
		/// 
		/// </summary>
		[Description("hindiCounting")]
		Hindi_counting,
		/// <summary>
		/// thaiLetters
		/// 
		/// </summary>
		[Description("thaiLetters")]
		Thai_letters,
		/// <summary>
		/// thaiNumbers
		/// 
		/// </summary>
		[Description("thaiNumbers")]
		Thai_numbers,
		/// <summary>
		/// thaiCounting
		/// 
		/// </summary>
		[Description("thaiCounting")]
		Thai_counting,
		/// <summary>
		/// Values are implicit, from 0 in declaration order. Decimal is 0, so a default value reads
		/// as Decimal, not None or NullValue. None is 48 and NullValue, the last, is 61. Inserting
		/// a member anywhere shifts every later number, so any stored or cast number would change
		/// meaning; add new members just before NullValue. The Description strings are in lower
		/// camel case, while member names use capitals and underscores. Upper_roman carries
		/// "upperRoman", Hebrew_1 carries "hebrew1" and Decimal_full_width2 carries
		/// "decimalFullWidth2". Dropping the underscores from a name still leaves a different case
		/// from its description, so look-ups must use the attribute. None ("none") and NullValue
		/// ("null value") are distinct members with distinct descriptions. NullValue's description
		/// is the only one containing a space.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
