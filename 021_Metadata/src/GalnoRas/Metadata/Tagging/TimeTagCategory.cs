/*
 * Collects nine time tags in one category: when content was intellectually created, created,
 * modified, published, printed and expired, plus total editing time, duration and zone city. Each
 * tag is made once in the internal constructor and is paired with its PropertyTagId from the Time
 * group and with this category as owner. Outside code can only read the properties, because their
 * private setters run only during construction, so after it every property returns the same
 * non-null tag.
 */
namespace GalnoRas.Metadata.Tagging
{
	public class TimeTagCategory : TagCategory
	{
		private PropertyTag intellectualContentCreated;

		private PropertyTag created;

		private PropertyTag modified;

		private PropertyTag published;

		private PropertyTag printed;

		private PropertyTag expired;

		private PropertyTag totalEditingTime;

		private PropertyTag duration;

		private PropertyTag zoneCity;

		public PropertyTag IntellectualContentCreated
		{
			get
			{
				return intellectualContentCreated;
			}
			private set
			{
				intellectualContentCreated = value;
			}
		}

		public PropertyTag Created
		{
			get
			{
				return created;
			}
			private set
			{
				created = value;
			}
		}

		public PropertyTag Modified
		{
			get
			{
				return modified;
			}
			private set
			{
				modified = value;
			}
		}

		public PropertyTag Published
		{
			get
			{
				return published;
			}
			private set
			{
				published = value;
			}
		}

		public PropertyTag Printed
		{
			get
			{
				return printed;
			}
			private set
			{
				printed = value;
			}
		}

		public PropertyTag Expired
		{
			get
			{
				return expired;
			}
			private set
			{
				expired = value;
			}
		}

		public PropertyTag TotalEditingTime
		{
			get
			{
				return totalEditingTime;
			}
			private set
			{
				totalEditingTime = value;
			}
		}

		public PropertyTag Duration
		{
			get
			{
				return duration;
			}
			private set
			{
				duration = value;
			}
		}

		public PropertyTag ZoneCity
		{
			get
			{
				return zoneCity;
			}
			private set
			{
				zoneCity = value;
			}
		}

		/// <summary>
		/// Only code in the assembly can call this; Tags creates the instance published through
		/// Tags.Time, and all nine assignments must stay here since nothing else sets the fields.
		/// </summary>
		internal TimeTagCategory()
		{
			IntellectualContentCreated = new PropertyTag(PropertyTagId.TimeIntellectualContentCreated, this);
			Created = new PropertyTag(PropertyTagId.TimeCreated, this);
			Modified = new PropertyTag(PropertyTagId.TimeModified, this);
			Published = new PropertyTag(PropertyTagId.TimePublished, this);
			Printed = new PropertyTag(PropertyTagId.TimePrinted, this);
			Expired = new PropertyTag(PropertyTagId.TimeExpired, this);
			TotalEditingTime = new PropertyTag(PropertyTagId.TimeTotalEditingTime, this);
			Duration = new PropertyTag(PropertyTagId.TimeDuration, this);
			ZoneCity = new PropertyTag(PropertyTagId.TimeZoneCity, this);
		}
	}
}
