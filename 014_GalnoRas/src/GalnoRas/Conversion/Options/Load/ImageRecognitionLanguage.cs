/*
 * Defines a fixed set of named instances, each pairing a short identifier with a language string,
 * on top of the Enumeration base class. The static readonly fields are the only instances built
 * through the private two-argument constructor, so the named set stays fixed to the fields listed
 * here.
 */
using System;
using System.Diagnostics;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    ///This class contains constants for image recognition languages
    /// </summary>
    [Serializable]
    public class ImageRecognitionLanguage : Enumeration
    {
        /// <summary>
        /// Chains to the base parameterless constructor, so an instance made this way is given no
        /// name or value by this class.
        /// </summary>
        [DebuggerNonUserCode]
        public ImageRecognitionLanguage() { }

        /// <summary>
        /// Private, so code outside this class cannot create another named language; it can only
        /// use the fields below.
        /// </summary>
        private ImageRecognitionLanguage(string name, string value) : base(name, value) { }
        /// <summary>
        /// The name comes from nameof, so renaming a field also changes its name string, while the
        /// value stays as written; here None gets name "None" and value "no".
        /// </summary>
        public static readonly ImageRecognitionLanguage None = new ImageRecognitionLanguage(nameof(None), "no");
        public static readonly ImageRecognitionLanguage Eng = new ImageRecognitionLanguage(nameof(Eng), "English");
        public static readonly ImageRecognitionLanguage Deu = new ImageRecognitionLanguage(nameof(Deu), "German");
        public static readonly ImageRecognitionLanguage Por = new ImageRecognitionLanguage(nameof(Por), "Portugese");
        public static readonly ImageRecognitionLanguage Spa = new ImageRecognitionLanguage(nameof(Spa), "Spanish");
        public static readonly ImageRecognitionLanguage Fra = new ImageRecognitionLanguage(nameof(Fra), "French");
        public static readonly ImageRecognitionLanguage Ita = new ImageRecognitionLanguage(nameof(Ita), "Italian");
        public static readonly ImageRecognitionLanguage Cze = new ImageRecognitionLanguage(nameof(Cze), "Czech");
        public static readonly ImageRecognitionLanguage Dan = new ImageRecognitionLanguage(nameof(Dan), "Danish");
        public static readonly ImageRecognitionLanguage Dum = new ImageRecognitionLanguage(nameof(Dum), "Dutch");
        public static readonly ImageRecognitionLanguage Est = new ImageRecognitionLanguage(nameof(Est), "Estonian");
        public static readonly ImageRecognitionLanguage Fin = new ImageRecognitionLanguage(nameof(Fin), "Finnish");
        public static readonly ImageRecognitionLanguage Lav = new ImageRecognitionLanguage(nameof(Lav), "Latvian");
        public static readonly ImageRecognitionLanguage Lit = new ImageRecognitionLanguage(nameof(Lit), "Lithuanian");
        public static readonly ImageRecognitionLanguage Nor = new ImageRecognitionLanguage(nameof(Nor), "Norwegian");
        public static readonly ImageRecognitionLanguage Pol = new ImageRecognitionLanguage(nameof(Pol), "Polish");
        public static readonly ImageRecognitionLanguage Rum = new ImageRecognitionLanguage(nameof(Rum), "Romanian");
        /// <summary>
        /// Unlike the other values, this one is several words with spaces and a hyphen.
        /// </summary>
        public static readonly ImageRecognitionLanguage SrpHrv = new ImageRecognitionLanguage(nameof(SrpHrv), "Serbian - Croatian");
        public static readonly ImageRecognitionLanguage Slk = new ImageRecognitionLanguage(nameof(Slk), "Slovak");
        public static readonly ImageRecognitionLanguage Slv = new ImageRecognitionLanguage(nameof(Slv), "Slovenian");
        public static readonly ImageRecognitionLanguage Swe = new ImageRecognitionLanguage(nameof(Swe), "Swedish");
        /// <summary>
        /// A new language is added as another field here, built with the private constructor.
        /// </summary>
        public static readonly ImageRecognitionLanguage Chi = new ImageRecognitionLanguage(nameof(Chi), "Chinese");
    }
}
