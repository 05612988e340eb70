/*
 * Holds status counts, an age and an error message for messages, with defaults set by the
 * constructor.
 */
using System;

namespace RightFaxDotNet
{
    public class StatusOfMessages
    {
        public StatusOfMessages()
        {
            ErrorString = String.Empty;
            nMessageNewMin = 0;
            // Locked count and age start at -1, unlike the new-message minimum at 0, and nStatus
            // keeps the int default of 0.
            nMessagesLocked = -1;
            nMessageAge = -1;
        }

        public int nStatus
        {
            get;
            set;
        }

        public string ErrorString
        {
            get;
            set;
        }

        public int nMessageNewMin
        {
            get;
            set;
        }

        public int nMessagesLocked
        {
            get;
            set;
        }

        public int nMessageAge
        {
            get;
            set;
        }
    }
}
