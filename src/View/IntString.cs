/*
 * Wraps text that may hold a whole number so that values sort numerically where both parse and as
 * text otherwise. Null text becomes empty and counts as non-numeric.
 */
using System;

namespace TorvaZa.SolviTo.FTAManager.View
{
    class IntString : IComparable<IntString>
    {
        #region Private Methods

        /// <summary>
        /// Any parse failure, such as "1.5" or a value beyond the range of long, leaves intValue
        /// null while the text is kept for display and comparison.
        /// </summary>
        private void SetStringValue(string value)
        {
            if (value == null)
            {
                stringValue = String.Empty;
                intValue = null;
            }
            else
            {
                stringValue = value;
                try
                {
                    intValue = Convert.ToInt64(stringValue);
                }
                catch
                {
                    intValue = null;
                }
            }
        }

        #endregion Private Methods

        #region Properties
        public bool IsValidInteger
        {
            get { return intValue != null; }
        }
        #endregion Properties

        #region Private Properties
        private long? intValue;
        private string stringValue = String.Empty;
        #endregion Private Properties

        #region Constructors
        public IntString(long i) 
        {
            intValue = i;
            stringValue = i.ToString();
        }
        public IntString(string s) 
        {
            SetStringValue(s);
        } 
        #endregion Constructors

        #region Overrides
        public override string ToString()
        {
            return stringValue;
        }
        #endregion Overrides

        #region IComparable<IntString> Members
        /// <summary>
        /// Two numbers compare by value, so "9" sorts before "10". A number against text compares
        /// "0" with that text, so every number sorts the same way against a given text.
        /// </summary>
        public int CompareTo(IntString other)
        {
            if (IsValidInteger && other.IsValidInteger)
            {
           	    if (intValue < other.intValue)
           		    return -1;
           	    else if (intValue > other.intValue)
           		    return 1;
           	    else if (intValue == other.intValue)
           		    return 0;
            }
            else if (!IsValidInteger && !other.IsValidInteger)
                return String.Compare(stringValue, other.stringValue);
            else if (IsValidInteger && !other.IsValidInteger)
                return String.Compare("0", other.stringValue);
            return String.Compare(stringValue, "0");
        }
        #endregion
    }

}
