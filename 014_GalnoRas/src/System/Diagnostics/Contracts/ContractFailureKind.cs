namespace System.Diagnostics.Contracts
{
#region ContractFailureKind

    /// <summary>
	/// Enumeration used in ContractFailedEvent, ContractException,
	/// and Contract.ContractFailed.
	/// </summary>
	internal enum ContractFailureKind {
		/// <summary>
		/// Specifies a precondition for a given contract.
		/// </summary>
		Precondition,
		/// <summary>
		/// Specifies a postcondition for a given contract.
		/// </summary>
		Postcondition,
		/// <summary>
		/// Specifies a postcondition that applies when a method exits with an exception.
		/// </summary>
		PostconditionOnException,
		/// <summary>
		/// Specifies a class invariant.
		/// </summary>
		Invariant,
		/// <summary>
		/// Specifies an intermediate condition for a given contract.
		/// </summary>
		Assert,
		/// <summary>
		/// Specifies an assumption.
		/// </summary>
		Assume
	}

#endregion
}
