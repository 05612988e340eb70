/*
 * Collects the text runs of one cell and keeps their combined text in a StringBuilder, with a
 * cached string rebuilt only when read after a change. Add appends a run and its text. Append,
 * padding, line-break and list-prefix helpers edit only the combined text, so the buffer can
 * differ from the runs in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.HTML
{

    class HtmlTextList : List<HtmlText>
   {

        StringBuilder sbVal = new StringBuilder();
        /// <summary>
        /// False means _valTemp is stale and the next read rebuilds it from sbVal.
        /// </summary>
        bool calclated = false;
        string _valTemp = string.Empty;
        internal string _cellValTemp
       {
           get
           {
              if (!calclated)
              {
                  calclated = true;
                  _valTemp = sbVal.ToString();
              }

              return _valTemp;
           }
          // Replaces buffer and cache together; the list of runs is untouched.
          set
           {
               sbVal = new StringBuilder (value);
               _valTemp = value;
               calclated = true;
          }

       }
       
        internal string CovertText()
        {
          return null;
        }

        internal bool IsNullOrEmpty
        {
            get
            {
                return String.IsNullOrEmpty(_cellValTemp );
           
            }
            
        }

        internal bool IsNullOrWhiteSpace
        {
            get
            {
                return String.IsNullOrEmpty(_cellValTemp.Trim());
             
            }

        }

        /// <summary>
        /// Read from the buffer directly, with no cache rebuild.
        /// </summary>
        internal int TextLength
        {
            get
            {
                return sbVal.Length;
            }
        }

        /// <summary>
        /// Throws when the buffer is empty; the IsEnd properties check the length first.
        /// </summary>
        internal char LastChar
        {
            get
            {
                
                return sbVal[sbVal.Length - 1];
            }
        }


        internal bool IsNumber
        {
            get
            {
                return NumberHelper.IsNumber(_cellValTemp);
            }
        }
        
        internal bool IsEndNewLine
        {
            get
            {
                return sbVal.Length > 0 && LastChar == '\n';
            }

        }

        internal bool IsEndSpace
        {
            get
            {
                return sbVal.Length > 0 && LastChar == ' ';
            }

        }

        internal bool IsStartSpace
        {
            get
            {
                return sbVal.Length > 0 && sbVal[0] == ' ';
            }

        }


        /// <summary>
        /// Empties runs, OrgCount, buffer and cache; the cached value reads as empty whether or not
        /// calclated was set.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            _orgCount = 0;
            sbVal.Remove(0, sbVal.Length);
            _valTemp = string.Empty;

        }

        int _orgCount = 0;

        public int OrgCount
        {
            get { return _orgCount; }
        }

        /// <summary>
        /// Empties the combined text but keeps the runs and OrgCount.
        /// </summary>
        internal void ClearText( )
        {

           
            sbVal.Remove(0, sbVal.Length);
            calclated = false;

        }

        internal void HandleLIPrefixTextInOLTag(string prefix)
        {
           
                sbVal.Insert(0,prefix);
                calclated = false;
           
           
           
        }

        /// <summary>
        /// Appends "\n" only when the text has non-whitespace content, so a break in an empty cell
        /// adds nothing; returns whether it appended.
        /// </summary>
        internal bool HandleContainedBrTag()
        {
            if (!String.IsNullOrEmpty(_cellValTemp.Trim()))
            {
          
             
                sbVal.Append("\n");
                calclated = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts prefix at the start of the last line: "1. a\nb" with prefix "2. " becomes "1. a\n2.
        /// b". Text without a newline gets the prefix at the very start, and empty text becomes
        /// just the prefix.
        /// </summary>
        internal void HandleMergeLIPrefixTextInOLTag(string  prefix)
        {
            if (String.IsNullOrEmpty(_cellValTemp))
            {
                sbVal = new StringBuilder (prefix);
                calclated = false;

            }
                
            else
            {

                int pos = _cellValTemp.LastIndexOf('\n');
                if (pos == -1)
                {
                    sbVal.Insert(0, prefix);
                    calclated = false;
                }
                else
                {
                    string preFix = _cellValTemp.Substring(0, pos) + "\n";
                    string tempVal = prefix + _cellValTemp.Substring(pos + 1);
                    sbVal =  new StringBuilder (preFix);
                    sbVal.Append(tempVal);
                    calclated = false;
                    
                }
 
               
               
            }
        }
        /// <summary>
        /// Appends count spaces; zero or a negative count appends none but still marks the cache
        /// stale.
        /// </summary>
        internal void GetRPadingSpaces(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.sbVal.Append(" ");
            }
            calclated = false;
       
        }

        /// <summary>
        /// Adds the run's Text to the buffer and counts the run in OrgCount only when its OrgText
        /// is not null.
        /// </summary>
        public new void Add(HtmlText htmlText)
        {
            base.Add(htmlText);
            this.sbVal.Append(htmlText.Text);
            calclated = false;
            if (htmlText.OrgText != null)
            {
                this._orgCount++;
            }
        }
        public new void Remove(HtmlText i)
        {
        }

        /// <summary>
        /// Adds text to the buffer only; no run is added to the list.
        /// </summary>
        public void Append(string text)
        {
            if (this.OrgCount > 0)
            { 
            }
            sbVal.Append(text);
            calclated = false;
           
        }

       

       
   }
}
