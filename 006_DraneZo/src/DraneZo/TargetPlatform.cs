namespace DraneZo
{
    #pragma warning disable 1591

    /// <summary>
    /// The platform identifiers.
    /// </summary>
    internal enum TargetPlatform : uint
    {
        /// <summary>
        /// The Macintosh
        /// </summary>
        Macintosh = 0x4150504C,

        // Tag = APPL
        /// <summary>
        /// The Microsoft
        /// </summary>
        Microsoft = 0x4D534654,

        // Tag = MSFT
        /// <summary>
        /// The Solaris
        /// </summary>
        Solaris = 0x53554E57,

        //Tag = SUNW

        /// <summary>
        /// The SGI
        /// </summary>
        Sgi = 0x53474920,

        // Tag = SGI[ ]

        /// <summary>
        /// The Taligent
        /// </summary>
        Taligent = 0x54474E54,

        // Tag = TGNT

        /// <summary>
        /// Non standard platform
        /// </summary>
        Unknown = 0
    }
}
