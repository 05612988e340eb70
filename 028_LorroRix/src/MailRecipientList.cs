/*
 * Carries mail recipients in two independent forms per field (To, CC, BCC): a single string and a
 * list of strings. Nothing links the two forms, so setting ToRec leaves ToList untouched and the
 * reverse. The constructor gives each list an empty instance, while the strings stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace LorroRix
{
    public class MailRecipientList
    {
        /// <summary>
        /// Kept separately from _ToList; callers decide which form they fill and read.
        /// </summary>
        private string _To;

        private string _CC;

        private string _BCC;

        private List<string> _ToList;

        private List<string> _CCList;

        private List<string> _BCCList;


        public string ToRec
        {
            get
            {
                return this._To;
            }
            set
            {
                this._To = value;
            }
        }

        public string CCRec
        {
            get
            {
                return this._CC;
            }
            set
            {
                this._CC = value;
            }
        }

        public string BCCRec
        {
            get
            {
                return this._BCC;
            }
            set
            {
                this._BCC = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list, and null is accepted, so the non-null guarantee from
        /// the constructor holds only until a list is reassigned.
        /// </summary>
        public List<String> ToList
        {
            get
            {
                return this._ToList;
            }
            set
            {
                this._ToList = value;
            }
        }

        public List<String> CCList
        {
            get
            {
                return this._CCList;
            }
            set
            {
                this._CCList = value;
            }
        }

        public List<String> BCCList
        {
            get
            {
                return this._BCCList;
            }
            set
            {
                this._BCCList = value;
            }
        }

        /// <summary>
        /// Creating the lists here lets callers Add straight away without a null check.
        /// </summary>
        public MailRecipientList()
        {
            this.ToList = new List<String>();
            this.CCList = new List<String>();
            this.BCCList = new List<String>();
        }
    }
}
