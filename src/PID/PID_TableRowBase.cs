using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Linq; 		   // 3.1.1.0 For Count()
using BriveRa.EXC;  // For KeyOutOfRangeException

namespace BriveRa.PID
{
    /// <summary>
    /// PID_TableRowBase derived class; base class for the 'Send' and 'Respond' tables; description of 'Send'/'Respond' table rows.
    /// </summary>
    public abstract class PID_TableRowBase
    {
        public const String COL_NAME_GAUGEINDEX_DEPRECATED = "GaugeIndex";
        public const String COL_HEADER_GAUGEINDEX_DEPRECATED = "GaugeIndex";

        public const String COL_NAME_KEY = "Key";
        public const String COL_HEADER_KEY = "Key";
        public const Int32 COL_MAXINPUTLENGTH_KEY = 8;

        public const String COL_NAME_NOTES = "Notes";
        public const String COL_HEADER_NOTES = "Notes";
        public const Int32 COL_MAXINPUTLENGTH_NOTES = 4096;

        // 3.1.3.0 Static Added 
        public delegate String CheckValueDelegate(Object value, Object valuesList, out Object nativeValue, String name = null);
        /// <summary>
        /// These are static so that derived classes can place them in column Tags without an
        /// instance.
        /// </summary>
        protected static CheckValueDelegate Bool_CheckValue_Delegate = new CheckValueDelegate(Bool_CheckValue);
        protected static CheckValueDelegate ByteHex_CheckValue_Delegate = new CheckValueDelegate(ByteHex_CheckValue);
        protected static CheckValueDelegate StringListItem_CheckValue_Delegate = new CheckValueDelegate(StringListItem_CheckValue);
        protected static CheckValueDelegate Float_CheckValue_Delegate = new CheckValueDelegate(Float_CheckValue);
        protected static CheckValueDelegate Notes_CheckValue_Delegate = new CheckValueDelegate(Notes_CheckValue);

        #region ----------------------------------------
        #region  Class Constructors
        protected PID_TableRowBase()
        {
        }
        #endregion

        #region  Methods

        /// <summary>
        /// Check if a value is a valid bool?.
        /// NOTE: The DataGridView uses bool? instead of bool, but converts the value to bool when sending the 
        /// value to this method (runs autocast) and when getting value from this method. Both the true and the null
        /// states are displayed as a checked (X) in the cell of DataGridView object. (see: https://www.c-sharpcorner.com/article/how-to-use-tri-state-checkboxes-in-dotnet-winforms/)
        /// </summary>
        protected static String Bool_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            // Pre-set to the input so that a Boolean passed in unchanged is returned as it is.
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is a String. Try to cast it into a bool.
            if (value.GetType() == typeof(String))
            {
                // Check if a blank string. Allow it, but only after casting to a null.
                // This allows the editing using the datagridview
                if ((String)value == String.Empty)
                {
                    nativeValue = null;
                    return "";
                }

                bool x;
                Boolean tryParseResult = Boolean.TryParse((String)value, out x);
                if (tryParseResult)
                {
                    nativeValue = x;
                    return "";
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                }
            }
            // Let the value type pass.
            else if (value.GetType() == typeof(Boolean))
            {
                return "";
            }
            else
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }
        }

        /// <summary>
        /// Helper method to check the value of a one of the 1-byte Hexidecimal fields: SID
        /// Check if a value is a valid hexidecimal format, a requested byte, null or empty.
        /// </summary>
        protected static String ByteHex_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is not a String.
            if (value.GetType() == typeof(String))
            {
                // Check if a blank string. Allow it, but only after casting to a null.
                // This allows the user to simply hit "Apply" on the protcols settings, without getting
                // a value exception, because at least one protocol has not yet been configured with remote or local ids.
                if ((String)value == String.Empty)
                {
                    nativeValue = null;
                    return "";
                }
                
                // If the value string is not blank, it may have "0x" in front of it, so
                // strip off the "0x" and convert the remaining, hex number from a string to a byte.
                String[] delimiterStrings = { "0x" };
                // Splitting on "0x" after ToLower accepts "0X" too; for example "0xF5" gives { "",
                // "f5" }, which is 245, and "245" gives the same value.
                String[] stringParts = ((String)value).ToLower().Split(delimiterStrings, StringSplitOptions.None);

                Byte x;
                Boolean tryParseResult;
                if (stringParts.Count() == 2 && stringParts[0] == String.Empty)
                {
                    // Cast as a 8bit hex value. With 0x
                    tryParseResult = Byte.TryParse(stringParts[1], System.Globalization.NumberStyles.HexNumber, null, out x);
                }
                else if (stringParts.Count() == 1)
                {
                    // Cast as a 8bit decimal value. Without 0x
                    tryParseResult = Byte.TryParse(stringParts[0], System.Globalization.NumberStyles.Integer, null, out x);
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' is not in a castable format!";
                }

                if (tryParseResult)
                {
                    nativeValue = x;
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                }
            }
            // Else, check if the value's type is not a Byte.
            else if (value.GetType() != typeof(Byte))
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }

            // Remaining checks do not apply...
            // Do not remove or replace this.
            return "";
        }

        /// <summary>
        /// Helper method to check the value of a List<String fields.
        /// Check if the value is a member of the list supplied in valuesList. Value is a string.
        /// </summary>
        protected static String StringListItem_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is a String.
            if (value.GetType() == typeof(String))
            {
                // Check if value is a member of valuesList. If it is, it is valid; else return an error string.
                if (((List<String>)valuesList).Contains((String)value) == true)
                {
                    // Do not remove or replace this.
                    return "";
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue not expected in field '<FIELDNAME>'!";
                }
            }
            else
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }
        }

        /// <summary>
        /// Check if a value is a valid float decimal or null(, not an empty string).
        /// </summary>
        protected static String Float_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is not a String.
            if (value.GetType() == typeof(String))
            {
                // Check if a blank string. Allow it, but only after casting to a null.
                // This allows the editing using the datagridview
                if ((String)value == String.Empty)
                {
                    nativeValue = null;
                    return "";
                }

                float x;
                // A null format provider uses the current culture, so the decimal separator
                // depends on the Windows locale.
                Boolean tryParseResult = float.TryParse((String)value, NumberStyles.Float, null, out x);
                if (tryParseResult)
                {
                    nativeValue = x;
                    return "";
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                }
            }
            // Let the value type pass.
            else if (value.GetType() == typeof(float))
            {
                return "";
            }
            else
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }
        }

        /// <summary>
        /// Helper method to check the value of the notes field.
        /// </summary>
        protected static String Notes_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            //// Check if the argument's type is a String.
            if (value.GetType() == typeof(String))
            {
                if (((String)value).Length > COL_MAXINPUTLENGTH_NOTES)
                {
                    // Notes longer than 4096 characters are cut short without an error, not
                    // rejected.
                    nativeValue = ((String)value).Substring(0, COL_MAXINPUTLENGTH_NOTES);
                }
                return "";
            }
            else
            {
                 return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }
        }

        /// <summary>
        /// 3.1.3.0 Static Helper method to generate a Key from a prefix+number.
        /// </summary>
        public static String GetKey(String keyPrefix, UInt16 keyNumber, UInt16 maxItemCount, byte digitCount, String oldKey = null)
        {
            // A 0 is not displayed, or used, but 1 is the default first entry, and ItemsCount can = MaxItemsCount.
            if (keyNumber > (maxItemCount + 1))
            {
                String exceptionMessage;

                if (String.IsNullOrEmpty(oldKey))
                {
                    exceptionMessage = "Table: '<TABLENAME>'\r\n" + "Invalid key number!";
                    // Use the complete name to attribute the table.
                    exceptionMessage = exceptionMessage.Replace("<TABLENAME>", "PID Requests (1)");
                }
                else
                {
                    exceptionMessage = "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\n" + "Invalid key number!";
                    exceptionMessage = exceptionMessage.Replace("<TABLENAME>", "PID Requests (1)");
                    exceptionMessage = exceptionMessage.Replace("<RECORDKEY>", oldKey);
                }
                
                throw new KeyOutOfRangeException(exceptionMessage);
            }
            // Keys are zero-padded to digitCount; for example prefix "P", number 7 and 4 digits
            // give "P0007".
            return keyPrefix + keyNumber.ToString("D" + digitCount);
        }


        /// <summary>
        /// Helper method to get a null when the cell holds an empty string.
        /// When an empty cell is shown, it appears as an empty string, not a null.
        /// </summary> 
        public object GetValue(object value)
        {
            // Grid cells report empty as "" rather than null; only the empty string is mapped to
            // null, and other values pass through.
            if (value != null && value.GetType() == typeof(String))
            {
                if (((String)value) == String.Empty)
                {
                    return null;
                }
            }
            return value;
        }
        #endregion
    }
    #endregion
}
