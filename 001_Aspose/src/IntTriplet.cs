	/// <summary>
	/// Holds three integers; CopyFrom overwrites all three with another instance's values.
	/// </summary>
	internal sealed class IntTriplet
	{
		internal void CopyFrom(IntTriplet save)
		{
			this.Major = save.Major;
			this.Minor = save.Minor;
			this.Build = save.Build;
		}

		internal int Major;

		internal int Minor;

		internal int Build;
	}
