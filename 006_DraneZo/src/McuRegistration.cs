/*
 * Registers only two names for the mcu type, value and corresponding-event, both read-write, and
 * uses the same fallback type as the other registrations.
 */
using System;

    internal  sealed class McuRegistration : TypeRegistrationBase
    {
        /// <summary>
        /// Caches typeof(mcu) once in a static readonly field, and TargetType returns that field.
        /// </summary>
        static McuRegistration()
        {
            McuModelType = typeof(mcu);
        }
        
        public override void RegisterNames()
        {
            eyvu("value", RegistrationKind.ReadWrite);
            eyvu("corresponding-event", RegistrationKind.ReadWrite);
        }
        
        ///<summary>Gets the type of element for which this binder is designed.</summary>
        public override Type TargetType
        {
            get
            {
                return McuModelType;
            }
        }
        
        protected override Type FallbackType
        {
            get
            {
                return FunctionRegistry.ebgj;
            }
        }
        
        private static readonly Type McuModelType;
    }
