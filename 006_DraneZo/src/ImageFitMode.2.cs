/*
 * Fit modes numbered from 0: Default, then FitHeight 1, FitWidth 2 and FitRect 3.
 */
using System.Collections.Concurrent;

internal enum ImageFitMode
{
    Default = 0,
    FitHeight,
    FitWidth,
    FitRect,
}
