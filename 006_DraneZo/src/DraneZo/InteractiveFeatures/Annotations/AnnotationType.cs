namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies annotation type.
	/// </summary>
	public enum AnnotationType
    {
		/// <summary>
		///  Text annotation.
		/// </summary>
        Text,
		/// <summary>
		/// Circle annotation.
		/// </summary>
        Circle,
		/// <summary>
		/// Polygone annotation.
		/// </summary>
        Polygon,
		/// <summary>
		/// Polyline annotation.
		/// </summary>
        PolyLine,
		/// <summary>
		/// Line annotation.
		/// </summary>
        Line,
		/// <summary>
		///  Square annotation.
		/// </summary>
        Square,
		/// <summary>
		/// Free text annotation.
		/// </summary>
        FreeText,
		/// <summary>
		/// Highlighting annotation.
		/// </summary>
        Highlight,
		/// <summary>
		/// Underline annotation.
		/// </summary>
        Underline,
		/// <summary>
		/// Squiggly annotation.
		/// </summary>
        Squiggly,
		/// <summary>
		///  Strikeout annotation.
		/// </summary>
        StrikeOut,
		/// <summary>
		/// Caret annotation.
		/// </summary>
        Caret,
		/// <summary>
		/// Ink annotation.
		/// </summary>
        Ink,
		/// <summary>
		/// Link annotation.
		/// </summary>
        Link,
		/// <summary>
		/// Popup annotation.
		/// </summary>
        Popup,
		/// <summary>
		/// File attachment annotation.
		/// </summary>
        FileAttachment,
		/// <summary>
		///  Sound annotation.
		/// </summary>
        Sound,
		/// <summary>
		/// Movie annotation.
		/// </summary>
        Movie,
		/// <summary>
		/// Screen annotation.
		/// </summary>
        Screen,
		/// <summary>
		/// Widget annotation.
		/// </summary>
        Widget,
		/// <summary>
		///  Watermark annotation.
		/// </summary>
        Watermark,
		/// <summary>
		/// TrapNet annotation.
		/// </summary>
        TrapNet,
		/// <summary>
		/// PrinterMark annotation.
		/// </summary>
        PrinterMark,
		/// <summary>
		/// Stamp annotation.
		/// </summary>
        Stamp
    }
}
