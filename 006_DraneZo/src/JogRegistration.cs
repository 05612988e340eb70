/*
 * Registers five names for the jog type: href, fill-rule, color, value and corresponding-event,
 * all read-write. FunctionRegistry.ebgj serves as its fallback type.
 */
using System;

    internal  sealed class JogRegistration : TypeRegistrationBase
    {
        /// <summary>
        /// The static constructor runs once before the type is first used, so TargetType always
        /// returns the same cached Type.
        /// </summary>
        static JogRegistration()
        {
            JogModelType = typeof(jog);
        }
        
        public override void RegisterNames()
        {
            eyvu("href", RegistrationKind.ReadWrite);
            eyvu("fill-rule", RegistrationKind.ReadWrite);
            eyvu("color", RegistrationKind.ReadWrite);
            eyvu("value", RegistrationKind.ReadWrite);
            eyvu("corresponding-event", RegistrationKind.ReadWrite);
        }
        
        ///<summary>Gets the type of element for which this binder is designed.</summary>
        public override Type TargetType
        {
            get
            {
                return JogModelType;
            }
        }
        
        protected override Type FallbackType
        {
            get
            {
                return FunctionRegistry.ebgj;
            }
        }
        
        private static readonly Type JogModelType;
    }
