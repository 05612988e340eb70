using System; internal interface IRecoveryLog { System.Collections.Generic.List<string> Log { get; } void Recover(); void TrimTop(); void TrimBottom(); }
