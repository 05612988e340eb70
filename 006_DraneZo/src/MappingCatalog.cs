/*
 * Builds the default set definition for MappingCatalog. The definition is named by a looked-up
 * string, takes false as its second argument, and receives seven pkl options, each pairing a
 * looked-up name with a wac built from another looked-up string.
 */
using System;

internal sealed partial class MappingCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class DefaultSetDefinition : CodeEnumBase
    {
        private static MappingCatalog.DefaultSetDefinition CreateDefault()
        {
            var definition = new MappingCatalog.DefaultSetDefinition(ResourceLookup.etmo(487779760), false);
            definition.baod(new CommandOption[] {
                new pkl(ResourceLookup.etmo(487783770), new wac(ResourceLookup.etmo(487783802))),
                new pkl(ResourceLookup.etmo(487783733), new wac(ResourceLookup.etmo(487783725))),
                new pkl(ResourceLookup.etmo(487784160), new wac(ResourceLookup.etmo(487784072))),
                new pkl(ResourceLookup.etmo(487784051), new wac(ResourceLookup.etmo(487783963))),
                new pkl(ResourceLookup.etmo(487784414), new wac(ResourceLookup.etmo(487784421))),
                new pkl(ResourceLookup.etmo(487784367), new wac(ResourceLookup.etmo(487784269))),
                new pkl(ResourceLookup.etmo(487784206), new wac(ResourceLookup.etmo(487784236))) });
            // baoe runs only after baod has received the options, the same order StatusItem's
            // constructor uses.
            definition.baoe();
            return definition;
        }
    }
}
