/*
 * Lists compression versions: Standard is 0, Fast is 2 and Mixed follows as 3.
 */
namespace DraneZo.Optimization
{
    public enum ImageCompressionVersion
    {
        Standard,
        Fast = 2,
        Mixed
    }
}
