/*
 * Transforms one ekc value into another.
 */
using DraneZo;

internal interface IValueTransformer
{
    ekc Transform(ekc value);
}
