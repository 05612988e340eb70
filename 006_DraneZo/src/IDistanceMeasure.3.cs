using System.Diagnostics.CodeAnalysis;

/// <summary>
/// An interface to be implemented by the classes wishing to provide some computaion of distance.
/// </summary>
/// <typeparam name="T">The type of the objects being compared.</typeparam>
internal interface IDistanceMeasure<in T>
{
    /// <summary>
    /// Calculates some value of distance between two compared objects using some implementator's tight logic.
    /// </summary>
    /// <param name="s">One object to be compared.</param>
    /// <param name="t">Another object to be compared.</param>
    /// <returns>The distance between <paramref name="s"/> and <paramref name="t"/>.</returns>
    double Measure(T s, T t);
}
