/*
 * State machine contract giving the current rum state, ekk transitions, a transition check, a
 * final-state check and a reset.
 */
using System.Runtime.CompilerServices;

       internal interface IStateMachine2
    {
        bool CanTransition();
        bool IsFinal();
        ekk GetTransitions();
        rum GetState();
        void Reset();
    }
