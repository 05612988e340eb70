/*
 * The fluent entry step. It takes a ConverterSettings factory and leads to choosing the source.
 */
using System;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    public interface IConversionSettings
    {
        IConversionFrom WithSettings(Func<ConverterSettings> settingsProvider);
    }
}
