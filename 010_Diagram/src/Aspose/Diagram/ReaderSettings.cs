/*
 * Keeps reader settings in static fields that every caller in the process shares. The static
 * constructor sets them through ResetDefaults, which also sets ConfigStore.Mode to 0.
 * GetBufferSize returns 256 only when the default value is 128 and the flag is off. With the
 * defaults of 48 and enabled, it returns 4096.
 */
namespace Aspose.Diagram
{
	internal sealed class ReaderSettings
	{
		private static int defaultValue;
		private static bool enabled;
		static ReaderSettings()
		{
			ReaderSettings.ResetDefaults();
		}

		public ReaderSettings()
		{
		}

		internal static void ResetDefaults()
		{
			ReaderSettings.defaultValue = 48;
			ReaderSettings.enabled = true;
			ConfigStore.Mode = 0;
		}

		internal static int GetBufferSize()
		{
			if (ReaderSettings.defaultValue == 128 && !ReaderSettings.enabled)
			{
				return 256;
			}
			else
			{
				return 4096;
			}
		}

		internal static int GetDefaultValue()
		{
			return ReaderSettings.defaultValue;
		}

		internal static void SetDefaultValue(int value)
		{
			ReaderSettings.defaultValue = value;
		}

		internal static bool IsEnabled()
		{
			return ReaderSettings.enabled;
		}

		internal static void SetEnabled(bool value)
		{
			ReaderSettings.enabled = value;
		}
	}
}
