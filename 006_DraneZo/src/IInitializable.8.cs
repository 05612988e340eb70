/*
 * Contract with one parameterless Initialize step.
 */
using DraneZo;

internal interface IInitializable
{
    void Initialize();
}
