/*
 * Declares one void Apply method that takes a qgx target; each implementer supplies what applying
 * does.
 */
using DraneZo;

internal interface IApplicable
{
    void Apply(qgx target);
}
