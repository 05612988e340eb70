    /// <summary>
    /// Reads the current state as sng. When ghew is true it passes gheu to axhs, otherwise ghev to
    /// axhj, on cumw().aqlv().
    /// </summary>
    internal sealed class StateApplier : ProcessorBase
    {
        protected override void ApplyCurrentState()
        {
            sng curstate = cumv() as sng;
            if (curstate.ghew())
                cumw().aqlv().axhs(curstate.gheu());
            else
                cumw().aqlv().axhj(curstate.ghev());
        }
    }
