/*
 * Maps a parts source to a single IResult.
 */
using DraneZo;

internal interface IResultMapper
{
    IResult MapResult(IPartsSource source);
}
