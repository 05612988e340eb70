/// <summary>
/// Mask bits, each a distinct power of two, so values can be combined with bitwise OR without
/// overlapping.
/// </summary>
internal enum ColorMaskFlags
{
    Value4 = 4,
    Value8 = 8,
    Value16 = 16,
    Value32 = 32,
    Value256 = 256,
    Value512 = 512,
    Value1024 = 1024,
    Value2048 = 2048,
}
