/// <summary>
/// Eight image codec codes, numbered contiguously from zero to seven.
/// </summary>
internal enum ImageCodec
{
    Format0 = 0,
    Format1 = 1,
    Format2 = 2,
    Format3 = 3,
    Format4 = 4,
    Format5 = 5,
    Format6 = 6,
    Format7 = 7,
}
