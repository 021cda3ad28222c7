/*
 * Defines a color entry that carries a string ID and a version number, plus a list of such entries
 * that is filled with eleven standard colors when it is built. The list keeps a second list of the
 * IDs in `Keys`. That list stays in step only with items added through the list's own `Add`,
 * because `Add` hides `List.Add` with `new` rather than overriding it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BriveRa.PID
{
    public class PID_Color
    {
        // ID names for standard colors. These IDs should not be changed.
        public const string ID_EMPTY = "";
        public const string ID_NONE = "None";
        public const string ID_WHITE = "White";
        public const string ID_GRAY = "Gray";
        public const string ID_BLACK = "Black";
        public const string ID_RED = "Red";
        public const string ID_MAGENTA = "Magenta";
        public const string ID_BLUE = "Blue";
        public const string ID_AZURE = "Azure";
        public const string ID_GREEN = "Green";
        public const string ID_YELLOW = "Yellow";

        private const uint CLASS_VERSION_001_FIRST = 1;
        private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;

        #region Private variables

        /// <summary>
        /// Backs `ID` and is the only data the JSON constructor sets.
        /// </summary>
        private string _id;

        #endregion Private variables

        #region Public attributes/properties

        /// <summary>
        /// Version of the PID_Color entry.
        /// The CLASS_VERSION_X ensure that this class can read older settings files.
        /// </summary>
        public uint Version
        {
            // There is no setter, so every instance reports the value from the field initializer.
            get { return _version; }
            //_version is initiated in the declaration as CLASS_VERSION_CURRENT.
        }

        /// <summary>
        /// The ID of this PID_Color, the key used for the dictionary and the tooltip.
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private uint _version = CLASS_VERSION_CURRENT;
        #endregion Public attributes/properties

        #region Constructors
        /// <summary>
        /// System.Text.Json uses this constructor and binds the `id` parameter to the `ID` property
        /// by name.
        /// </summary>
        [JsonConstructor]
        public PID_Color(string id)
        {
            _id = id;
        }
        #endregion Constructors
    }

    public class PID_ColorList : List<PID_Color>
    {
        /// <summary>
        /// Holds the IDs in the same order as the items. It is filled only by the `Add` below.
        /// </summary>
        private List<string> _keys = new List<string>();
        public List<string> Keys => _keys;

        /// <summary>
        /// Joins the IDs with ", " and puts " and " before the last one. For items A, B and C,
        /// Count is 3: i=1 gives "A, ", i=2 equals Count-1 and gives "A, B and ", and i=3 appends
        /// "C". A single item gives just its ID, and an empty list gives "".
        /// </summary>
        public override string ToString()
        {
            int i = 1;
            string returnstring = "";
            foreach (PID_Color color in this)
            {
                if (i < Count - 1)
                {
                    returnstring = returnstring + color.ID + ", ";
                }
                else if (i == Count - 1)
                {
                    returnstring = returnstring + color.ID + " and ";
                }
                else
                {
                    returnstring = returnstring + color.ID;
                }
                i++;
            }

            return returnstring;
        }

        public new void Add(PID_Color item)
        {
            base.Add(item);
            _keys.Add(item.ID);
        }

        /// <summary>
        /// Scans the items in order with ordinal string equality and stops at the first match.
        /// </summary>
        public bool IsPresent(string id)
        {
            foreach (PID_Color color in this)
            {
                if (id == color.ID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The order of these calls sets both the item order and the `Keys` order.
        /// </summary>
        public PID_ColorList()
        {
            Add(new PID_Color(PID_Color.ID_EMPTY));
            Add(new PID_Color(PID_Color.ID_NONE));
            Add(new PID_Color(PID_Color.ID_WHITE));
            Add(new PID_Color(PID_Color.ID_GRAY));
            Add(new PID_Color(PID_Color.ID_BLACK));
            Add(new PID_Color(PID_Color.ID_RED));
            Add(new PID_Color(PID_Color.ID_MAGENTA));
            Add(new PID_Color(PID_Color.ID_BLUE));
            Add(new PID_Color(PID_Color.ID_AZURE));
            Add(new PID_Color(PID_Color.ID_GREEN));
            Add(new PID_Color(PID_Color.ID_YELLOW));
        }
    }
}
