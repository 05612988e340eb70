/*
 * Holds plan name constants; Free is the default planName of
 * IAccountManagementService.CreateAccount.
 */
namespace Galnoras.Core
{
    
    public static class PlanNames
    {
        /// <summary>
        /// A trial plan
        /// </summary>
        public const string Free = "2014-07-Monthly.Free";
        public const string Group = "Group";
        public const string Individual = "Individual";
        public const string Enterprise = "Enterprise";
    }
}
