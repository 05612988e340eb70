using System; internal interface IStateMachine { void Start(); void Stop(); void Pause(); void Resume(); void Reset(); }
