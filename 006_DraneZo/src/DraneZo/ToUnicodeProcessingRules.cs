/*
 * Holds two switches for processing font ToUnicode data, set through three constructors and still
 * settable afterwards as properties. Both flags default to false, and the single-argument
 * constructor leaves MapNonLinkedSymbolsOnSpace at that default.
 */
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents set of rules that should be applied to fonts ToUnicodes.
    /// </summary>
    public class ToUnicodeProcessingRules
    {
        public ToUnicodeProcessingRules()
        {
            RemoveSpacesFromCMapNames = false;
        }

        public ToUnicodeProcessingRules(bool removeSpaces)
        {
            RemoveSpacesFromCMapNames = removeSpaces;
        }

        public ToUnicodeProcessingRules(bool removeSpaces, bool mapNonLinkedUnicodesOnSpace)
        {
            RemoveSpacesFromCMapNames = removeSpaces;
            MapNonLinkedSymbolsOnSpace = mapNonLinkedUnicodesOnSpace;
        }

        public bool RemoveSpacesFromCMapNames { get; set; }
        public bool MapNonLinkedSymbolsOnSpace { get; set; }
    }
}
