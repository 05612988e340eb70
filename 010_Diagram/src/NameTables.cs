/// <summary>
/// A container of nested types: twenty-six Stub classes that hold nothing beyond an empty
/// constructor, plus two letter-set classes, ColumnLetterSetA and ColumnLetterSetB, whose static
/// arrays are identical. Each letter-set class exposes two orderings of A–Z: one that starts with X
/// and Y, and one plain alphabetical ordering. Both arrays are shared by every caller.
/// </summary>
internal sealed class NameTables
{

    #region 構築
    public NameTables()
    {
    }
    #endregion

    /// <summary>
    /// Like every Stub class here, it has no fields or methods besides its constructor, so creating
    /// one has no effect.
    /// </summary>
    internal sealed class StubAlpha
    {
        #region 構築

        public StubAlpha()
        {
        }

        #endregion
    }

    internal sealed class StubBravo
    {
        #region 構築

        public StubBravo()
        {
        }

        #endregion
    }

    internal sealed class StubCharlie
    {
        #region 構築

        public StubCharlie()
        {
        }

        #endregion
    }

    internal sealed class StubDelta
    {
        #region 構築

        public StubDelta()
        {
        }

        #endregion
    }

    internal sealed class StubEcho
    {
        #region 構築

        public StubEcho()
        {
        }

        #endregion
    }

    internal sealed class StubFoxtrot
    {
        #region 構築

        public StubFoxtrot()
        {
        }

        #endregion
    }

    internal sealed class StubGolf
    {
        #region 構築

        public StubGolf()
        {
        }

        #endregion
    }

    internal sealed class StubHotel
    {
        #region 構築

        public StubHotel()
        {
        }

        #endregion
    }

    internal sealed class StubIndia
    {
        #region 構築

        public StubIndia()
        {
        }

        #endregion
    }

    internal sealed class StubJuliet
    {
        #region 構築

        public StubJuliet()
        {
        }

        #endregion
    }

    internal sealed class StubKilo
    {
        #region 構築

        public StubKilo()
        {
        }

        #endregion
    }

    internal sealed class StubLima
    {
        #region 構築

        public StubLima()
        {
        }

        #endregion
    }

    internal sealed class StubMike
    {
        #region 構築

        public StubMike()
        {
        }

        #endregion
    }

    internal sealed class StubNovember
    {
        #region 構築

        public StubNovember()
        {
        }

        #endregion
    }

    internal sealed class StubOscar
    {
        #region 構築

        public StubOscar()
        {
        }

        #endregion
    }

    internal sealed class StubPapa
    {
        #region 構築

        public StubPapa()
        {
        }

        #endregion
    }

    internal sealed class StubQuebec
    {
        #region 構築

        public StubQuebec()
        {
        }

        #endregion
    }

    /// <summary>
    /// Carries only static data; an instance gives no access to the arrays, which are read through
    /// the type name.
    /// </summary>
    internal sealed class ColumnLetterSetA
    {
        #region 構築

        public ColumnLetterSetA()
        {
        }

        #endregion

        /// <summary>
        /// Holds all 26 letters once each: X at index 0, Y at 1, A at 2 and Z last at 25, with A
        /// through W kept in alphabetical order between them.
        /// </summary>
        internal static readonly char[] XyFirstLetters = new char[]
        {
            'X', 'Y', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S',
            'T', 'U', 'V', 'W', 'Z'
        };

        /// <summary>
        /// Plain A to Z, so index n maps to the letter 'A' + n; for example, index 23 is 'X'.
        /// </summary>
        internal static readonly char[] StandardLetters = new char[]
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U',
            'V', 'W', 'X', 'Y', 'Z'
        };
    }

    internal sealed class StubRomeo
    {
        #region 構築

        public StubRomeo()
        {
        }

        #endregion
    }

    internal sealed class StubSierra
    {
        #region 構築

        public StubSierra()
        {
        }

        #endregion
    }

    internal sealed class StubTango
    {
        #region 構築

        public StubTango()
        {
        }

        #endregion
    }

    /// <summary>
    /// A second class with the same two arrays as ColumnLetterSetA; code using one set does not see
    /// element changes made to the other's arrays.
    /// </summary>
    internal sealed class ColumnLetterSetB
    {
        #region 構築

        public ColumnLetterSetB()
        {
        }

        #endregion

        /// <summary>
        /// Same contents as ColumnLetterSetA.XyFirstLetters but a separate array; readonly fixes
        /// only the reference, so any element write is seen by every user of this array.
        /// </summary>
        internal static readonly char[] XyFirstLetters = new char[]
        {
            'X', 'Y', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S',
            'T', 'U', 'V', 'W', 'Z'
        };

        /// <summary>
        /// Same letters as ColumnLetterSetA.StandardLetters, held in a distinct array instance.
        /// </summary>
        internal static readonly char[] StandardLetters = new char[]
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U',
            'V', 'W', 'X', 'Y', 'Z'
        };
    }

    internal sealed class StubUniform
    {
        #region 構築

        public StubUniform()
        {
        }

        #endregion
    }

    internal sealed class StubVictor
    {
        #region 構築

        public StubVictor()
        {
        }

        #endregion
    }

    internal sealed class StubWhiskey
    {
        #region 構築

        public StubWhiskey()
        {
        }

        #endregion
    }

    internal sealed class StubXray
    {
        #region 構築

        public StubXray()
        {
        }

        #endregion
    }

    internal sealed class StubYankee
    {
        #region 構築

        public StubYankee()
        {
        }

        #endregion
    }

    internal sealed class StubZulu
    {
        #region 構築

        public StubZulu()
        {
        }

        #endregion
    }
}
