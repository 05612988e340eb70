/*
 * Pairs a dimension concept with its member value, which is either an explicit member concept or a
 * typed member element. The constructor used decides IsExplicit and sets only the matching member
 * field; the other stays null.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;

    public class DimensionMember
    {
        private bool isExplicit;
        private Concept dimensionConcept;
        private Concept explicitMemberConcept;
        private Element typedMemberElement;

        /// <summary>
        /// Leaves every field at its default, so IsExplicit is false and all three references are
        /// null.
        /// </summary>
        internal DimensionMember()
        {
        }

        public DimensionMember(Concept dimensionConcept, Element typeMember)
        {
            isExplicit = false;
            this.dimensionConcept = dimensionConcept;
            typedMemberElement = typeMember;
        }

        public DimensionMember(Concept dimensionConcept, Concept explicitMemberConcept)
        {
            isExplicit = true;
            this.dimensionConcept = dimensionConcept;
            this.explicitMemberConcept = explicitMemberConcept;
        }

        public bool IsExplicit
        {
            get
            {
                return isExplicit;
            }
        }

        public Concept DimensionConcept
        {
            get
            {
                return dimensionConcept;
            }
        }

        public Concept ExplicitMemberConcept
        {
            get
            {
                return explicitMemberConcept;
            }
        }

        public Element TypedMemberElement
        {
            get
            {
                return typedMemberElement;
            }
        }
    }
}
