using System.Windows.Forms;
using BriveRa.BASE;

namespace BriveRa.PID
{
    /// <summary>
    /// Group of constants and methods of PID Option line 
    /// </summary>
    public class PID_OptionList : OptionList
    {
        /// <summary>
        /// Default value for Dummy option read from ElroLin file but not used by Dashboard.<br/>
        /// Only 0 allowed.
        /// </summary>
        public const string OPT_DUMMY_NAME = "Dummy";
        /// <summary>
        /// Prefix and suffix markers for option names; they are not used in this file.
        /// </summary>
        public const string OPT_TEST_PREFIX = "TEST_";
        public const char OPT_TEST_NULLABLE_SUFFIX = '?';
        public const string OPT_NOTES_VALUE_IS_REQUIRED = "A value is required!";

        /// <summary>
        /// Default value for Request Delay option read from ElroLin file but not used by Dashboard.<br/>
        /// Only 0 allowed.
        /// </summary>
        public const string OPT_REQUEST_DELAY_NAME = "Request Delay";
        public const uint OPT_REQUEST_DELAY_DEFAULT_VALUE = 0;

        /// <summary>
        /// Default value for ElroLin Address option read from ElroLin file or required for J1939 compliance.<br/>
        /// It has to be between 0 and 253 (254 is NULL; 255 is a NO-GO address in (Vector case, at least).<br/>
        /// </summary>
        public const string OPT_ELROLIN_ADDRESS_NAME = "ElroLin Address";
        /// <summary>
        /// An instance field, not a constant; it is null unless something assigns it before
        /// InitializeList.
        /// </summary>
        public object OPT_ELROLIN_ADDRESS_DEFAULT_VALUE;

        /// <summary>
        /// Default value for Name option key read from the ElroLin file or required for J1939 compliance.
        /// </summary>
        public const string OPT_ELROLIN_NAME_NAME = "ElroLin Name";
        public const ulong OPT_ELROLIN_NAME_DEFAULT_VALUE = ulong.MaxValue;

        /// <summary>
        /// Maximum number of items for the Option List:
        /// 1 without header.
        /// </summary>
        public const int MAX_ITEMS_COUNT = 1;

        /// <summary>
        /// Hides the base MaxItemsCount, so the value returned depends on the static type of the
        /// reference.
        /// </summary>
        new public int MaxItemsCount => MAX_ITEMS_COUNT;


        public void UpdateFromDataGridView(DataGridView dgv)
        {
            Clear();  // whipping out

            // Every row is read, including the grid's new row, unlike the other lists.
            for (int i = 0; i < dgv.Rows.Count; i++) {
                PID_Option item = new PID_Option(dgv.Rows[i]);
                Add((Option)item);
            }
        }

        /// <summary>
        /// Initializes the option list according to whether or not the current configuration is for J1939.
        /// </summary>
        public void InitializeList(bool isJ1939)
        {
            // J1939 configurations get Address and Name options; any other configuration gets only
            // Request Delay. The list is added to, not cleared first.
            if (isJ1939) {
                // The address option is marked as needing a value, since its default may be null.
                Add(new Option(OPT_ELROLIN_ADDRESS_NAME, OPT_ELROLIN_ADDRESS_DEFAULT_VALUE, typeof(byte), OPT_NOTES_VALUE_IS_REQUIRED));
                Add(new Option(OPT_ELROLIN_NAME_NAME, OPT_ELROLIN_NAME_DEFAULT_VALUE, typeof(ulong), null));
            }
            else {
                Add(new Option(OPT_REQUEST_DELAY_NAME, OPT_REQUEST_DELAY_DEFAULT_VALUE, typeof(uint), null));
            }
        }
    }
}
