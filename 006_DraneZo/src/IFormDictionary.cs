/*
 * PDF form dictionary view that exposes fields, buttons, choices, texts, signatures, actions and
 * calculations, alongside enumeration of its string-keyed entries.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFormDictionary : IPdfDictionary, IPage, IContentNode2, IEnumerable<KeyValuePair<string, IPage>>, IEnumerable
{
    ILabeledText Catalog();
    IFormFields Fields();
    INumericValue Buttons();
    IFormChoices Choices();
    IFormTexts Texts();
    IFormSignatures Signatures();
    INumericValue Actions();
    IToggleable4 Calculations();
}
