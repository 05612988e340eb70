using System;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents standard page size for PdfSaveOptions class.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class PageSize
    {
        #region Standard page sizes

        /// <summary>
        /// Page A0 width. Paper size A0: 841mm x 1189mm (33.1in x 46.8in). 
        /// </summary>
        public static readonly float A0Width = 2380;

        /// <summary>
        /// Page A0 height. Paper size A0: 841mm x 1189mm (33.1in x 46.8in). 
        /// </summary>
        public static readonly float A0Height = 3368;

        /// <summary>
        /// Page A1 width. Paper size A1: 594mm x 841mm (23.4in x 33.1in). 
        /// </summary>
        public static readonly float A1Width = 1684;

        /// <summary>
        /// Page A1 height. Paper size A1: 594mm x 841mm (23.4in x 33.1in). 
        /// </summary>
        public static readonly float A1Height = 2380;

        /// <summary>
        /// Page A2 width. Paper size A2: 420mm x 594mm (16.5in x 23.4in). 
        /// </summary>
        public static readonly float A2Width = 1190;

        /// <summary>
        /// Page A2 height. Paper size A2: 420mm x 594mm (16.5in x 23.4in). 
        /// </summary>
        public static readonly float A2Height = 1684;

        /// <summary>
        /// Page A3 width. Paper size A3: 297mm x 420mm (11.7in x 16.5in). 
        /// </summary>
        public static readonly float A3Width = 842;

        /// <summary>
        /// Page A3 height. Paper size A3: 297mm x 420mm (11.7in x 16.5in). 
        /// </summary>
        public static readonly float A3Height = 1190;

        /// <summary>
        /// Page A4 width. Paper size A4: 210mm x 297mm (8.3in x 11.7in). 
        /// </summary>
        public static readonly float A4Width = 595;

        /// <summary>
        /// Page A4 height. Paper size A4: 210mm x 297mm (8.3in x 11.7in).
        /// </summary>
        public static readonly float A4Height = 842;

        /// <summary>
        /// Page A5 width. Paper size A5: 148mm x 210mm (5.8in x 8.3in). 
        /// </summary>
        public static readonly float A5Width = 421;

        /// <summary>
        /// Page A5 height. Paper size A5: 148mm x 210mm (5.8in x 8.3in). 
        /// </summary>
        public static readonly float A5Height = 595;

        /// <summary>
        /// Page A6 width. Paper size A6: 105mm x 148mm (4.1in x 5.8in). 
        /// </summary>
        public static readonly float A6Width = 297;

        /// <summary>
        /// Page A6 height. Paper size A6: 105mm x 148mm (4.1in x 5.8in). 
        /// </summary>
        public static readonly float A6Height = 421;

        /// <summary>
        /// Page B5 width. Paper size B5: 176mm x 250mm (6.9in x 9.8in). 
        /// </summary>
        public static readonly float B5Width = 501;

        /// <summary>
        /// Page B5 height. Paper size B5: 176mm x 250mm (6.9in x 9.8in). 
        /// </summary>
        public static readonly float B5Height = 709;

        /// <summary>
        /// Page letter (ANSI A) width. Paper size letter: 8.5in x 11in (216mm x 279 mm). 
        /// </summary>
        public static readonly float LetterWidth = 612;

        /// <summary>
        /// Page letter (ANSI A) height. Paper size letter: 8.5in x 11in (216mm x 279 mm). 
        /// </summary>
        public static readonly float LetterHeight = 792;

        /// <summary>
        /// Page legal width. Paper size legal: 8.5in x 14in (216mm × 356mm). 
        /// </summary>
        public static readonly float LegalWidth = 612;

        /// <summary>
        /// Page legal height. Paper size legal: 8.5in x 14in (216mm × 356mm). 
        /// </summary>
        public static readonly float LegalHeight = 1008;

        /// <summary>
        /// Page ledger (ANSI B) width. Paper size ledger: 17in x 11in (432 mm x 279 mm). 
        /// </summary>
        public static readonly float LedgerWidth = 1224;

        /// <summary>
        /// Page ledger (ANSI B) height. Paper size ledger: 17in x 11in (432 mm x 279 mm). 
        /// </summary>
        public static readonly float LedgerHeight = 792;

        /// <summary>
        /// Page 11x17 width. Paper size 11x17: 11in x 17in (279 mm x 432mm). 
        /// </summary>
        public static readonly float P11x17Width = 792;

        /// <summary>
        /// Page 11x17 height. Paper size 11x17: 11in x 17in (279 mm x 432mm). 
        /// </summary>
        public static readonly float P11x17Height = 1224;

        #endregion
    }
}
