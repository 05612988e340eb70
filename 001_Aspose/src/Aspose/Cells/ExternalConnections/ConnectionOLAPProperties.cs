/*
 * Holds the OLAP settings of an external connection: a row drill count, a local connection string,
 * two plain flags and an Options bit field. Each bool property below reads or writes one bit of
 * Options. Copy transfers every field from another instance, so the bit properties follow through
 * Options.
 */
namespace Aspose.Cells.ExternalConnections
{
    internal class ConnectionOLAPProperties
    {
        internal int RowDrillCount;
        internal string LocalConnection = null;
        internal bool UseAlternateConnection = false;
        internal bool UseOfficeLcid = false;
        /// <summary>
        /// The default 60 has bits 4, 8, 16 and 32 set and bits 1, 2 and 64 clear. A new instance
        /// therefore reports fill, font color, font name and number format retrieval as true.
        /// RefreshLocalCub is true because its bit is clear, and RetrieveDataFromLocalCub and
        /// SendLocalToOLAP are false.
        /// </summary>
        internal int Options = 60;
        /// <summary>
        /// Field-by-field copy; Options carries all seven bit flags in one assignment.
        /// </summary>
        internal void Copy(ConnectionOLAPProperties source)
        {
            RowDrillCount = source.RowDrillCount;
            LocalConnection = source.LocalConnection;
            UseAlternateConnection = source.UseAlternateConnection;
            UseOfficeLcid = source.UseOfficeLcid;
            Options = source.Options;
        }

        /// <summary>
        /// Bit 1 of Options. The properties below follow the same set/clear pattern with masks 4
        /// through 64.
        /// </summary>
        internal bool RetrieveDataFromLocalCub
        {
            get { return ((Options & 1) != 0); }
            set
            {
                if (value)
                {
                    Options |= 1;
                }
                else
                {
                    Options &= (~1);
                }
            }
        }

        /// <summary>
        /// Inverted bit: this reads true when bit 2 is clear. Setting true clears the bit and
        /// setting false sets it.
        /// </summary>
        internal bool RefreshLocalCub
        {
            get { return ((Options & 2) == 0); }
            set
            {
                if (value)
                {
                    Options &= (~2);
                }
                else
                {
                    Options |= 2;
                }
            }
        }

        internal bool RetrieveFillOfOLAP
        {
            get { return ((Options & 4) != 0); }
            set
            {
                if (value)
                {
                    Options |= 4;
                }
                else
                {
                    Options &= (~4);
                }
            }
        }

        internal bool RetrieveFontColorOfOLAP
        {
            get { return ((Options & 8) != 0); }
            set
            {
                if (value)
                {
                    Options |= 8;
                }
                else
                {
                    Options &= (~8);
                }
            }
        }

        internal bool RetrieveFontNameOfOLAP
        {
            get { return ((Options & 16) != 0); }
            set
            {
                if (value)
                {
                    Options |= 16;
                }
                else
                {
                    Options &= (~16);
                }
            }
        }

        internal bool RetrieveNumberFormatOfOLAP
        {
            get { return ((Options & 32) != 0); }
            set
            {
                if (value)
                {
                    Options |= 32;
                }
                else
                {
                    Options &= (~32);
                }
            }
        }

        internal bool SendLocalToOLAP
        {
            get { return ((Options & 64) != 0); }
            set
            {
                if (value)
                {
                    Options |= 64;
                }
                else
                {
                    Options &= (~64);
                }
            }
        }
    }
}
