namespace DraneZo
{
	/// <summary>
	/// Interface is used to notify inheritor that it is time to free memory
	/// </summary>
    internal interface ISupportsMemoryCleanup
    {
		/// <summary>
		/// Used to inform that it is time to free as much memory as one can
		/// </summary>
        void FreeMemory();
    }
}
