using System.CodeDom.Compiler;
using System.Configuration;

namespace ZalvaNo.Mpd.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.5.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}

		private static Settings defaultInstance = ((Settings)SettingsBase.Synchronized(new Settings()));
	}
}
