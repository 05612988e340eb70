/*
 * A serializable rule whose type list holds only MatrixSurrogate. Its filter reads a value from
 * the stream and decides through a chain of checks whether it is allowed. It writes that decision
 * back to the stream as a wru and then reports success.
 */
using System;

    [Serializable()]
    internal sealed class SerializableTypeRule : evq
    {
        private bool setupDone = false;

        public SerializableTypeRule()
        {
            // The field initializer has already set setupDone to false, so Setup runs once on
            // every default construction.
            if (!this.setupDone)
            {
                Setup();
                setupDone = true;
            }
        }

        /// <summary>
        /// This constructor neither calls Setup nor reads info, so fkaz is not assigned here.
        /// </summary>
        public SerializableTypeRule(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        public override string GetTypeIdentifier()
        {
            return StringTable.cpps(-1036854176);
        }

        private void Setup()
        {
            this.fkaz = new Type[] { typeof(MatrixSurrogate) };
        }

        public override bool ApplyPermissionFilter(ValueStream stream)
        {
            MatrixSurrogate value = stream.__n406acf93f75add8786ebf027();
            bool allowed = true;

            // Only values that are also sek are checked, and any other value stays allowed. The
            // branches are tried in order and only the first that matches decides. A value is
            // refused only when its branch's check returns false.
            if (value is sek)
            {
                if (value.__na4be565b7be491f2d011c4fe())
                {
                    if (!value.__na091650476dbbfd40fffd2bd().__ncbcb13bccf24da1ce404f7b0())
                        allowed = false;
                }
                else if (value.__n8583cbd0b7ba60519142e61e())
                {
                    if (!value.__n986a7a3cca091b3c50168131().__ncbcb13bccf24da1ce404f7b0())
                        allowed = false;
                }
                else if (value is ob obValue)
                {
                    if (!obValue.aeww())
                        allowed = false;
                }
                else if (value is fmx fmxValue)
                {
                    if (!fmxValue.blor())
                        allowed = false;
                }
                else if (value is xxm xxmValue)
                {
                    if (!xxmValue.gcnw())
                        allowed = false;
                }
            }

            stream.__nb9b892c492f20249aad5352f(new wru(allowed));
            // Returns true whatever the decision. The allow or deny result reaches the caller only
            // through the wru pushed onto the stream.
            return true;
        }
    }
