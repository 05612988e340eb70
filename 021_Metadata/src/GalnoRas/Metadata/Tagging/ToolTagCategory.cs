/*
 * Gathers seven tags about the tools behind a resource: software and hardware, their versions and
 * manufacturers, and a model id. The internal constructor creates each PropertyTag with its
 * Tool-group PropertyTagId and this category as owner. Outside code can only read them, because
 * the setters are private and used only in the constructor, so every property is non-null after
 * construction.
 */
namespace GalnoRas.Metadata.Tagging
{
	public class ToolTagCategory : TagCategory
	{
		private PropertyTag software;

		private PropertyTag hardware;

		private PropertyTag softwareVersion;

		private PropertyTag hardwareVersion;

		private PropertyTag softwareManufacturer;

		private PropertyTag hardwareManufacturer;

		private PropertyTag modelId;

		public PropertyTag Software
		{
			get
			{
				return software;
			}
			private set
			{
				software = value;
			}
		}

		public PropertyTag Hardware
		{
			get
			{
				return hardware;
			}
			private set
			{
				hardware = value;
			}
		}

		public PropertyTag SoftwareVersion
		{
			get
			{
				return softwareVersion;
			}
			private set
			{
				softwareVersion = value;
			}
		}

		public PropertyTag HardwareVersion
		{
			get
			{
				return hardwareVersion;
			}
			private set
			{
				hardwareVersion = value;
			}
		}

		public PropertyTag SoftwareManufacturer
		{
			get
			{
				return softwareManufacturer;
			}
			private set
			{
				softwareManufacturer = value;
			}
		}

		public PropertyTag HardwareManufacturer
		{
			get
			{
				return hardwareManufacturer;
			}
			private set
			{
				hardwareManufacturer = value;
			}
		}

		public PropertyTag ModelId
		{
			get
			{
				return modelId;
			}
			private set
			{
				modelId = value;
			}
		}

		/// <summary>
		/// Called by the static constructor of Tags to produce Tags.Tool; a property added to this
		/// class stays null unless it is also assigned in this body.
		/// </summary>
		internal ToolTagCategory()
		{
			Software = new PropertyTag(PropertyTagId.ToolSoftware, this);
			Hardware = new PropertyTag(PropertyTagId.ToolHardware, this);
			SoftwareVersion = new PropertyTag(PropertyTagId.ToolSoftwareVersion, this);
			HardwareVersion = new PropertyTag(PropertyTagId.ToolHardwareVersion, this);
			SoftwareManufacturer = new PropertyTag(PropertyTagId.ToolSoftwareManufacturer, this);
			HardwareManufacturer = new PropertyTag(PropertyTagId.ToolHardwareManufacturer, this);
			ModelId = new PropertyTag(PropertyTagId.ToolModelID, this);
		}
	}
}
