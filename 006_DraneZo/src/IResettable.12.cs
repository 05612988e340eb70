/*
 * Contract pairing a Reset step with an Initialize step.
 */
using DraneZo;
using DraneZo.Text;

internal interface IResettable
{
    void Reset();

    void Initialize();
}
