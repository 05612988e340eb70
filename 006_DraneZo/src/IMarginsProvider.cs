/*
 * Reports left, top, bottom and right margins as floats.
 */
#pragma warning disable


internal interface IMarginsProvider
{
    float GetLeft();
    float GetTop();
    float GetBottom();
    float GetRight();
}
