using System;
using DraneZo.Annotations;

internal sealed class AnnotationStateConverter
{
    /// <summary>
    /// Converts markedText to the text reference object with the given type.
    /// </summary>
    /// <param name="val">The markedText to convert.</param>
    /// <returns>Marked text reference with the given type.</returns>
    public static string ToStateName(AnnotationStateModel val)
    {
        // Undefined maps to null; any other enum value throws.
        switch (val)
        {
            case AnnotationStateModel.Undefined:
                return null;
            case AnnotationStateModel.Marked:
                return "Marked";
            case AnnotationStateModel.Review:
                return "Review";
        }
        throw new NotSupportedException("AnnotationStateModel");
    }

    /// <summary>
    /// Converts text reference object to the markedText with the given type.
    /// </summary>
    /// <param name="val">The markedText reference to convert.</param>
    /// <returns>Marked text with the given type.</returns>
    public static AnnotationStateModel ParseStateName(string val)
    {
        // The comparison is ordinal and case-sensitive, and null or any unknown name gives
        // Undefined, so Undefined round-trips through null.
        if (val == "Marked")
        {
            return AnnotationStateModel.Marked;
        }

        if (val == "Review")
        {
            return AnnotationStateModel.Review;
        }

        return AnnotationStateModel.Undefined;
    }
}
