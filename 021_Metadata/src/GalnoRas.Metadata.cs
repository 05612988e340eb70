/*
 * Supplies build and version strings for the application info. The build date comes from an
 * assembly attribute, and the version comes from the assembly name.
 */
using System;

internal sealed class BuildInfo : AppInfoBase {
    private readonly string buildDate;
    private readonly string version = StringTable.GetTagName(-510360718);

    public BuildInfo() {
        try {
            object[] customAttributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDateAttribute), false);
            DateTime dateTime;
            // With no date attribute, DateTime.MaxValue is used so that a date is still formatted.
            if (customAttributes.Length == 0) {
                dateTime = DateTime.MaxValue;
            }
            else {
                dateTime = ((AssemblyDateAttribute)customAttributes[0]).GetDate();
            }
            buildDate = dateTime.ToString(StringTable.GetTagName(-510267456));
            System.Reflection.Assembly assembly = typeof(BuildInfo).Assembly;
            version = assembly.GetName().Version.ToString().Replace(StringTable.GetTagName(-510360759), string.Empty);
        }
        catch {
            DateTime maxValue = DateTime.MaxValue;
            buildDate = maxValue.ToString(StringTable.GetTagName(-510267456));
        }
    }

    /// <summary>
    /// The display name is the formatted build date, while the assembly version is returned by
    /// GetDescription.
    /// </summary>
    public override string GetDisplayName() {
        return buildDate;
    }

    public override string GetProductVersion() {
        return StringTable.GetTagName(-510268959);
    }

    public override string GetProductName() {
        return StringTable.GetTagName(-510360718);
    }

    public override string GetDescription() {
        return version;
    }
}
