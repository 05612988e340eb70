/*
 * Lists OCR languages numbered 0 to 14 in declared order, with Auto set apart at the value 100 so
 * that adding languages never collides with it.
 */
namespace DraneZo.Ocr
{
    public enum OcrLanguage
    {
        English,
        Arabic,
        Chinese,
        French,
        German,
        Indonesian,
        Italian,
        Japanese,
        Kazakh,
        Korean,
        Polish,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian,
        Auto = 100
    }
}
