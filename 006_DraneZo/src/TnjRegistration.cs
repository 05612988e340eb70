/*
 * Declares tnj as a target type with two read-write names, value and corresponding-event, and
 * falls back to FunctionRegistry.ebgj.
 */
using System;

    internal  sealed class TnjRegistration : TypeRegistrationBase
    {
        static TnjRegistration()
        {
            TnjModelType = typeof(tnj);
        }
        
        /// <summary>
        /// Registers the same two names as McuRegistration, both as RegistrationKind.ReadWrite.
        /// </summary>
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
                return TnjModelType;
            }
        }
        
        protected override Type FallbackType
        {
            get
            {
                return FunctionRegistry.ebgj;
            }
        }
        
        private static readonly Type TnjModelType;
    }
