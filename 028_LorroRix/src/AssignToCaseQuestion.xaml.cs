/*
 * Holds a set of yes/no answers as plain get/set properties with no validation or change
 * notification, so a caller can fill an instance in and read it back later. Every flag starts
 * false except the three the constructor sets true, which gives a fresh instance its defaults.
 */
namespace LorroRix
{
    public class AssignToCaseQuestion
    {
        /// <summary>
        /// Backing fields that the constructor leaves unset default to false, so
        /// ApplyEmailDateToAllAttachments, StripEmailChain, ShouldDeleteEmail, DoNotAskAgain and
        /// RetainAnswers all start off.
        /// </summary>
        private bool _ApplyEmailDateToAllAttachments;
        private bool _StripEmailChain;
        private bool _SaveAsSingleAction;
        private bool _ShouldDeleteEmail;
        private bool _SetActionsGenerated;
        private bool _AssignAsCompleteAction;
        private bool _DoNotAskAgain;
        private bool _RetainAnswers;

        public bool ApplyEmailDateToAllAttachments
        {
            get {
                return _ApplyEmailDateToAllAttachments;
            }
            set {
                _ApplyEmailDateToAllAttachments = value;
            }
        }

        public bool StripEmailChain
        {
            get {
                return _StripEmailChain;
            }
            set {
                _StripEmailChain = value;
            }
        }

        public bool SaveAsSingleAction
        {
            get {
                return _SaveAsSingleAction;
            }
            set {
                _SaveAsSingleAction = value;
            }
        }

        public bool ShouldDeleteEmail
        {
            get {
                return _ShouldDeleteEmail;
            }
            set {
                _ShouldDeleteEmail = value;
            }
        }

        public bool SetActionsGenerated
        {
            get {
                return _SetActionsGenerated;
            }
            set {
                _SetActionsGenerated = value;
            }
        }

        public bool AssignAsCompleteAction
        {
            get {
                return _AssignAsCompleteAction;
            }
            set {
                _AssignAsCompleteAction = value;
            }
        }

        public bool DoNotAskAgain
        {
            get {
                return _DoNotAskAgain;
            }
            set {
                _DoNotAskAgain = value;
            }
        }

        public bool RetainAnswers
        {
            get {
                return _RetainAnswers;
            }
            set {
                _RetainAnswers = value;
            }
        }

        /// <summary>
        /// A new instance starts with SaveAsSingleAction, AssignAsCompleteAction and
        /// SetActionsGenerated true and the other five false. Changing these assignments changes
        /// what a caller reads from an instance it has not filled in.
        /// </summary>
        public AssignToCaseQuestion() : base()
        {
            _SaveAsSingleAction = true;
            _AssignAsCompleteAction = true;
            _SetActionsGenerated = true;
        }
    }
}
