using System;


namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Flags used to specify characteristics of annotation.
	/// </summary>
	[Flags()]
	public enum AnnotationFlags
    {
        /// <summary>
        /// Default annotation.
        /// </summary>
        Default = 0,
        /// <summary>
        ///  Invisible annotation, i.e. Annotation will not be drawn nor interacted with.
        /// </summary>
        Invisible = 1,
        /// <summary>
        /// Hidden annotation, i.e. Annotation will not be drawn nor interacted with.
        /// </summary>
        Hidden = 2,
        /// <summary>
        /// Print annotation, i.e. Annotation will be drawn as specified by normal Appearance.
        /// </summary>
        Print = 4,
        /// <summary>
        /// Do not zoom annotation, i.e. annotation is not zoomed with the document (indifferent to the document’s magnification).
        /// </summary>
        NoZoom = 8,
        /// <summary>
        /// Do not rotate annotation, i.e. annotation is not rotated with the document (indifferent to the document’s rotation).
        /// </summary>
        NoRotate = 16,
        /// <summary>
        /// No view annotation, i.e. annotation is not displayed, but is interactive.
        /// </summary>
        NoView = 32,
        /// <summary>
        /// Read only annotation, i.e. annotation cannot be edited
        /// </summary>
        ReadOnly = 64,
        /// <summary>
        /// Locked annotation, i.e. annotation cannot be deleted nor its properties
        /// </summary>
        Locked = 128,
        /// <summary>
        /// Toggle no view, i.e. annotation is not hidden by default, but will be when the user clicks a UI element.
        /// </summary>
        ToggleNoView = 256,
        /// <summary>
        /// Locked contents : locks only the annotation content.
        /// </summary>
        LockedContents = 512
    }
}
