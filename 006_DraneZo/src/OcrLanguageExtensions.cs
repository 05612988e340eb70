using Aspose.OCR;
using DraneZo.Ocr;

internal static class OcrLanguageExtensions
{
    /// <summary>
    /// Some languages map to numeric enum values rather than named members. Any value not listed,
    /// including a new OcrLanguage member, throws ArgumentOutOfRangeException.
    /// </summary>
    internal static Language ToAsposeLanguage(this OcrLanguage language)
    {
        switch (language)
        {
            case OcrLanguage.English:
                return Language.Eng;
            case OcrLanguage.Arabic:
                return (Language)136;
            case OcrLanguage.Chinese:
                return Language.Chi;
            case OcrLanguage.French:
                return Language.Fra;
            case OcrLanguage.German:
                return Language.Deu;
            case OcrLanguage.Indonesian:
                return (Language)32;
            case OcrLanguage.Italian:
                return Language.Ita;
            case OcrLanguage.Japanese:
                return (Language)141;
            case OcrLanguage.Kazakh:
                return Language.Kaz;
            case OcrLanguage.Korean:
                return (Language)140;
            case OcrLanguage.Polish:
                return Language.Pol;
            case OcrLanguage.Portuguese:
                return Language.Por;
            case OcrLanguage.Russian:
                return Language.Rus;
            case OcrLanguage.Spanish:
                return Language.Spa;
            case OcrLanguage.Ukrainian:
                return Language.Ukr;
            case OcrLanguage.Auto:
                return (Language)152;
            default:
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580950625), language, StringDecoder2.GetString(1580950650));
        }
    }
}
