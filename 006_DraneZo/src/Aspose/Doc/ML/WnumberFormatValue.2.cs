/*
 * Lists the possible numbering formats, each tagged with a Description that gives its camelCase
 * token, such as Upper_roman to upperRoman. Members take implicit int values by position, from
 * Decimal at 0 through NullValue at 61. Inserting or reordering members therefore changes the
 * number of every member after that point.
 */
using System.ComponentModel;
namespace Aspose.Doc.ML
{
  /// <summary>Specifies the possible values for numbering format.</summary>
internal enum WnumberFormatValue
  {
    /// <summary>
    /// Decimal is value 0, so it is the default of any uninitialized field of this type.
    /// </summary>
    [Description("decimal")] Decimal,
    [Description("upperRoman")] Upper_roman,
    [Description("lowerRoman")] Lower_roman,
    [Description("upperLetter")] Upper_letter,
    [Description("lowerLetter")] Lower_letter,
    [Description("ordinal")] Ordinal,
    [Description("cardinalText")] Cardinal_text,
    [Description("ordinalText")] Ordinal_text,
    [Description("hex")] Hex,
    [Description("chicago")] Chicago,
    [Description("ideographDigital")] Ideograph_digital,
    [Description("japaneseCounting")] Japanese_counting,
    /// <summary>
    /// Aiueo and Iroha, at 12 and 13, have full-width variants at 20 and 21.
    /// </summary>
    [Description("aiueo")] Aiueo,
    [Description("iroha")] Iroha,
    [Description("decimalFullWidth")] Decimal_full_width,
    [Description("decimalHalfWidth")] Decimal_half_width,
    [Description("japaneseLegal")] Japanese_legal,
    [Description("japaneseDigitalTenThousand")] Japanese_digital_ten_thousand,
    [Description("decimalEnclosedCircle")] Decimal_enclosed_circle,
    /// <summary>
    /// Differs from Decimal_full_width at 68 only by the trailing 2, in both name and token.
    /// </summary>
    [Description("decimalFullWidth2")] Decimal_full_width2,
    [Description("aiueoFullWidth")] Aiueo_full_width,
    [Description("irohaFullWidth")] Iroha_full_width,
    [Description("decimalZero")] Decimal_zero,
    [Description("bullet")] Bullet,
    [Description("ganada")] Ganada,
    [Description("chosung")] Chosung,
    [Description("decimalEnclosedFullstop")] Decimal_enclosed_fullstop,
    [Description("decimalEnclosedParen")] Decimal_enclosed_paren,
    [Description("decimalEnclosedCircleChinese")] Decimal_enclosed_circle_chinese,
    [Description("ideographEnclosedCircle")] Ideograph_enclosed_circle,
    [Description("ideographTraditional")] Ideograph_traditional,
    [Description("ideographZodiac")] Ideograph_zodiac,
    [Description("ideographZodiacTraditional")] Ideograph_zodiac_traditional,
    [Description("taiwaneseCounting")] Taiwanese_counting,
    [Description("ideographLegalTraditional")] Ideograph_legal_traditional,
    [Description("taiwaneseCountingThousand")] Taiwanese_counting_thousand,
    [Description("taiwaneseDigital")] Taiwanese_digital,
    [Description("chineseCounting")] Chinese_counting,
    [Description("chineseLegalSimplified")] Chinese_legal_simplified,
    [Description("chineseCountingThousand")] Chinese_counting_thousand,
    [Description("chineseNotImpl")] Chinese_not_impl,
    [Description("koreanDigital")] Korean_digital,
    [Description("koreanCounting")] Korean_counting,
    [Description("koreanLegal")] Korean_legal,
    [Description("koreanDigital2")] Korean_digital2,
    [Description("vietnameseCounting")] Vietnamese_counting,
    [Description("russianLower")] Russian_lower,
    [Description("russianUpper")] Russian_upper,
    /// <summary>
    /// None, with token none, is an ordinary format member at value 48 and is separate from the
    /// final NullValue member.
    /// </summary>
    [Description("none")] None,
    [Description("numberInDash")] Number_in_dash,
    /// <summary>
    /// Hebrew_1 and Hebrew_2 drop the underscore in their tokens, giving hebrew1 and hebrew2.
    /// </summary>
    [Description("hebrew1")] Hebrew_1,
    [Description("hebrew2")] Hebrew_2,
    [Description("arabicAlpha")] Arabic_alpha,
    [Description("arabicAbjad")] Arabic_abjad,
    [Description("hindiVowels")] Hindi_vowels,
    [Description("hindiConsonants")] Hindi_consonants,
    [Description("hindiNumbers")] Hindi_numbers,
    [Description("hindiCounting")] Hindi_counting,
    [Description("thaiLetters")] Thai_letters,
    [Description("thaiNumbers")] Thai_numbers,
    [Description("thaiCounting")] Thai_counting,
    /// <summary>
    /// Its Description, null value, is the only one containing a space, so no format token equals
    /// it.
    /// </summary>
    [Description("null value")] NullValue,
  }
}
