    /// <summary>
    /// Lowercases the first character with invariant culture, and returns the same instance when it
    /// is already lowercase.
    /// </summary>
    internal static class StringCaseExtensions
    {
        internal static string ToLowerFirst(this string name)
        {
			// An empty string throws here, because name[0] is read before any length check.
			if (char.IsLower(name[0]))
            {
                return name;
            }
            char[] charArray = name.ToCharArray();
            charArray[0] = char.ToLowerInvariant(charArray[0]);
            return new string(charArray);
        }
    }
