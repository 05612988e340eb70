/// <summary>
/// Line join styles Miter = 0, Bevel = 1 and Round = 2, so Miter is the default value.
/// </summary>
internal enum LineJoin
{
    Miter = 0,
    Bevel = 1,
    Round = 2,
}
