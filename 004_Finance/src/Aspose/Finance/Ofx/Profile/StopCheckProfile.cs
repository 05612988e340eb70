/*
 * Holds stop-payment processing settings: a list of days off, an end time and a fee kept as text,
 * and two capability flags. Parsing appends each days-off element to a lazily created list and
 * assigns the other fields by name. Writing emits each day as its own element, then the time, the
 * flags and the fee, leaving out null strings and an empty list.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class StopCheckProfile
	{
		/// <summary>
		/// Stays null until the getter or the constructor needs it, so an untouched instance writes
		/// no day elements.
		/// </summary>
		private List<DaysEnum> processingDaysOffs;

		private string processingEndTime;

		private bool canUseRange;

		private bool canUseDescription;

		private string stopCheckFee;

		public StopCheckProfile()
		{
		}

		internal StopCheckProfile(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901560592)))
				{
					// Each matching element adds one entry, so three such children give a
					// three-item list in document order, duplicates kept. Enum.Parse throws for
					// text that names no DaysEnum member.
					ProcessingDaysOffs.Add((DaysEnum)System.Enum.Parse(typeof(DaysEnum), child.InnerText));
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901560578)))
				{
					processingEndTime = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562651)))
				{
					canUseRange = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562637)))
				{
					canUseDescription = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562684)))
				{
                    stopCheckFee = child.InnerText;
                }
            }
		}

		/// <summary>
		/// Returns a new empty list on first read, so callers can add days without creating one.
		/// Assigning null resets it to that state.
		/// </summary>
		public List<DaysEnum> ProcessingDaysOffs
		{
			get
			{
				if (processingDaysOffs == null)
				{
					processingDaysOffs = new List<DaysEnum>();
				}
				return processingDaysOffs;
			}
			set
			{
				processingDaysOffs = value;
			}
		}

		public string ProcessingEndTime
		{
			get
			{
				return processingEndTime;
			}
			set
			{
				processingEndTime = value;
			}
		}

		public bool CanUseRange
		{
			get
			{
				return canUseRange;
			}
			set
			{
				canUseRange = value;
			}
		}

		public bool CanUseDescription
		{
			get
			{
				return canUseDescription;
			}
			set
			{
				canUseDescription = value;
			}
		}

		public string StopCheckFee
		{
			get
			{
				return stopCheckFee;
			}
			set
			{
				stopCheckFee = value;
			}
		}

		internal void WriteStopCheckProfile(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (processingDaysOffs != null && processingDaysOffs.Count > 0)
			{
                // Days are written as repeated sibling elements with no wrapper, matching how the
                // constructor reads them back.
                foreach (DaysEnum day in processingDaysOffs)
				{
                    writer.WriteElementString(StringTable2.fmp(1901560592), System.Enum.GetName(typeof(DaysEnum), day));
                }
            }
			if (processingEndTime != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901560578), processingEndTime);
            }
            // Both flags are always written, false when never read or set.
            writer.WriteElementString(StringTable2.fmp(1901562651), InvariantFormatter.ToInvariantString(canUseRange));
            writer.WriteElementString(StringTable2.fmp(1901562637), InvariantFormatter.ToInvariantString(canUseDescription));
			if (stopCheckFee != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901562684), stopCheckFee);
			}
			writer.WriteEndElement();
		}
    }
}
