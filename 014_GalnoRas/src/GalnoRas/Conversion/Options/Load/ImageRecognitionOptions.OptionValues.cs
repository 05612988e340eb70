/*
 * Walks the image recognition settings of this value-object type as a sequence of objects,
 * yielding each setting in the same fixed order every time the sequence is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Image recognition options for input document
    /// </summary>
    [Serializable]
    public partial class ImageRecognitionOptions : ValueObject
    {
        /// <summary>
        /// Any value-type setting is boxed, and a null setting stays a null element, so the
        /// sequence always has nine elements.
        /// </summary>
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.RecognitionEnabled;
            yield return this.AutoSkew;
            yield return this.DetectAreas;
            yield return this.IgnoredCharacters;
            yield return this.Language;
            yield return this.RecognitionAreas;
            yield return this.RecognizeSingleLine;
            yield return this.SkewAngle;
            yield return this.Threshold;
        }
    }
}
