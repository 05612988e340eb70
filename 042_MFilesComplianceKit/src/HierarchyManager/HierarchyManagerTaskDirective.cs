/*
 * Holds the triggering object, transition, rule, user, triggered-object count and abandoned flag
 * as the payload of a queued task directive.
 */
using System.Runtime.Serialization;
using MFiles.VAF.AppTasks;

namespace MFiles.ComplianceKit.HierarchyManager
{
    /// <summary>
    /// Under DataContract, only properties marked DataMember are serialized, so any new property
    /// needs the attribute too.
    /// </summary>
    [DataContract]
    public class HierarchyManagerTaskDirective : TaskDirective
    {
        [DataMember]
        public string TriggeringObjId { set; get; }
        [DataMember]
        public int TriggeringTransitionId { set; get; }

        /// <summary>
        /// Used for managing token objects to trigger the sequence
        /// </summary>
        [DataMember]
        public int TransitionRuleId { set; get; }
        [DataMember]
        public int CurrentUserId { set; get; }
        [DataMember]
        public int TriggeredObjectCount { set; get; }
        [DataMember]
        public bool Abandoned { set; get; }
    }
}
