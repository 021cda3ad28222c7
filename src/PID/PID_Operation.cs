/*
 * Defines operator entries, a list of them that records their IDs as keys, and a composite record
 * that joins up to three request keys with two operators. The composite also supplies its grid
 * columns and key check. Each composite property setter runs a check that returns an empty string
 * on success or a message template. On failure, the setter fills in the table, record key and
 * field name and throws a ValueException. The JSON constructor sets every value through these
 * setters, while the grid-row constructor copies cell values into the fields unchecked. The column
 * names added by ColumnsAddToDataGridView are the same names the grid-row constructor reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Windows.Forms;

using BriveRa;


namespace BriveRa.PID
{
	/// <summary>
	/// Holds one operator ID; the five ID constants are the values PID_OperationList fills itself
	/// with.
	/// </summary>
	public class PID_Operation
	{
		public const string ID_EMPTY = "";
		public const string ID_ADDITION = "+";
		public const string ID_SUBTRACTION = "-";
		public const string ID_MULTIPLICATION = "*";
		public const string ID_DIVISION = "/";

		private const uint CLASS_VERSION_001_FIRST = 1;
		private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;
		private uint _version = CLASS_VERSION_CURRENT;
		public uint Version => this._version;
		string _id;
		public string ID { get => _id; set => _id = value; }


		/// <summary>
		/// System.Text.Json calls this constructor when deserializing and passes the ID value as
		/// id.
		/// </summary>
		[JsonConstructor]
		public PID_Operation(string id)
		{
			this._id = id;
		}
	}


	public class PID_OperationList : List<PID_Operation>
	{
		List<string> _keys = new();
		public List<string> Keys => this._keys;


		/// <summary>
		/// Fills the list in a fixed order: the empty ID first, then +, -, * and /. Each one goes
		/// through the hiding Add, so Keys gets the same five IDs in the same order.
		/// </summary>
		public PID_OperationList()
		{
			this.Add(new PID_Operation(PID_Operation.ID_EMPTY));
			this.Add(new PID_Operation(PID_Operation.ID_ADDITION));
			this.Add(new PID_Operation(PID_Operation.ID_SUBTRACTION));
			this.Add(new PID_Operation(PID_Operation.ID_MULTIPLICATION));
			this.Add(new PID_Operation(PID_Operation.ID_DIVISION));
		}


		/// <summary>
		/// Joins the IDs with commas and puts " and " before the last one. For the default five
		/// items, iItem 1 to 3 append ", ", 4 appends " and ", and 5 appends its ID alone. Because
		/// the first ID is empty, the result is ", +, -, * and /". One item gives its ID alone, and
		/// an empty list gives an empty string.
		/// </summary>
		public override string ToString()
		{
			int iItem = 1;
			string listToString = "";
			foreach (PID_Operation item in this)
			{
				if (iItem < this.Count - 1)
				{
					listToString += item.ID + ", ";
				}
				else if (iItem == this.Count - 1)
				{
					listToString += item.ID + " and ";
				}
				else
				{
					listToString += item.ID;
				}
				iItem++;
			}
			return listToString;
		}


		/// <summary>
		/// Keys stays in step with the items only through this method. AddRange, Insert, or an Add
		/// call made through a List&lt;PID_Operation&gt; reference reach the base list and leave
		/// Keys unchanged.
		/// </summary>
		public new void Add(PID_Operation item)
		{
			base.Add(item);
			this._keys.Add(item.ID);
		}


		/// <summary>
		/// Check whether the key is present
		/// </summary>
		/// <param name="id">key</param>
		/// <returns>true = present, false = not present</returns>
		public bool IsPresent(string id)
		{
			// Uses ordinal string equality, so a null id matches only an item whose ID is null.
			foreach (PID_Operation item in this)
			{
				if (id == item.ID)
				{
					return true;
				}
			}
			return false;
		}
	}


	public class PID_Composite : PID_TableRowBase
	{
		public const byte PID_COMPOSITE_PID_REQUEST_MAX_QUANTITY = 3;

		private const string _FIELD = "Field";
		private const string _OPERATION = "Operator";
		private const string _ONE = "First ";
		private const string _TWO = "Second ";
		private const string _THREE = "Third ";

		public const string COL_NAME_PRKEY1 = "PRKey1";
		/// <summary>
		/// The headers build up as "First Field", "First Operator" and so on, and the setters put
		/// them into their error messages as the field name.
		/// </summary>
		public const string COL_HEADER_PRKEY1 = _ONE + _FIELD;
		public const string COL_NAME_OPERATION1 = "Operation1";
		public const string COL_HEADER_OPERATION1 = _ONE + _OPERATION;
		public const string COL_NAME_PRKEY2 = "PRKey2";
		public const string COL_HEADER_PRKEY2 = _TWO + _FIELD;
		public const string COL_NAME_OPERATION2 = "Operation2";
		public const string COL_HEADER_OPERATION2 = _TWO + _OPERATION;
		public const string COL_NAME_PRKEY3 = "PRKey3";
		public const string COL_HEADER_PRKEY3 = _THREE + _FIELD;

		public const string DEFAULT_KEY_PREFIX = "PC_";
		public const int DEFAULT_KEY_DIGITS_COUNT = 4;
		/// <summary>
		/// Three prefix characters plus four digits give seven; the Key column accepts one
		/// character more.
		/// </summary>
		public const int DEFAULT_KEY_LENGHT = 7;

		/// <summary>
		/// The anchors make IsMatch accept only a string that is the prefix and four digits.
		/// </summary>
		public static readonly string DEFAULT_KEY_REGEX = "^" + DEFAULT_KEY_PREFIX + "[0-9]{" + DEFAULT_KEY_DIGITS_COUNT.ToString() + "}\\z";
		/// <summary>
		/// ColumnsAddToDataGridView puts this delegate in the Key column's Tag; each other column's
		/// Tag gets its own check delegate.
		/// </summary>
		private static CheckValueDelegate Key_CheckValue_Delegate = new(Key_CheckValue);
		public const string KEY_EMPTY = "";

		private const uint CLASS_VERSION_001_FIRST = 1;
		private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;
		private uint _version = CLASS_VERSION_CURRENT;
		public uint Version => this._version;

		/// <summary>
		/// Each composite owns its own operation list, and that list's Keys are what the operator
		/// setters check against.
		/// </summary>
		private readonly PID_OperationList _operationList = new();
		/// <summary>
		/// Held by reference, so later changes to the source list change the list the PRKey setters
		/// check against.
		/// </summary>
		private List<string> _refPIDRequestListKeys;

		// Used to create a record from a DataGridView row.
		public PID_Composite(List<string> refPIDRequestListKeys, DataGridViewRow dgvr)
		{
			// Writes the fields directly, so no value is checked here. A cell holding a non-string
			// value makes the cast throw InvalidCastException, and an empty cell gives null.
			this._refPIDRequestListKeys = refPIDRequestListKeys;
			this._key = (string)dgvr.Cells["Key"].Value;
			this._prKey1 = (string)dgvr.Cells[COL_NAME_PRKEY1].Value;
			this._operation1 = (string)dgvr.Cells[COL_NAME_OPERATION1].Value;
			this._prKey2 = (string)dgvr.Cells[COL_NAME_PRKEY2].Value;
			this._operation2 = (string)dgvr.Cells[COL_NAME_OPERATION2].Value;
			this._prKey3 = (string)dgvr.Cells[COL_NAME_PRKEY3].Value;
			this._notes = (string)dgvr.Cells["Notes"].Value;
		}

		// Used to create a record from a Json via the PID_Composite parameterization class.
		[JsonConstructor]
		public PID_Composite(string key, string prKey1, string operation1, string prKey2, string operation2, string prKey3, string notes)
		{
			// The request keys must be in place before the PRKey setters run, because they check
			// against them. Key is set first so that errors in later fields can name the record.
			_refPIDRequestListKeys = Globals.RefPIDRequestXxxList.Keys;
			this.Key = key;
			this.PRKey1 = prKey1;
			this.Operation1 = operation1;
			this.PRKey2 = prKey2;
			this.Operation2 = operation2;
			this.PRKey3 = prKey3;
			this.Notes = notes;
		}

		// Used to create an initial blank record.
		public PID_Composite(List<string> refPIDRequestListKeys, ushort keyNumber)
		{
			this._refPIDRequestListKeys = refPIDRequestListKeys;
			// Only the key is set here. Numbers up to 9999 give the default form, so 12 becomes
			// "PC_0012"; a larger number gives more than four digits.
			this._key = DEFAULT_KEY_PREFIX + keyNumber.ToString($"D{DEFAULT_KEY_DIGITS_COUNT}");
		}


		/// <summary>
		/// Adds seven columns in a fixed order: the Key text column, then the three request-key and
		/// two operator combo columns alternating, then Notes. No items are given to the combo
		/// columns here.
		/// </summary>
		public static void ColumnsAddToDataGridView(DataGridView dgv)
		{
			DataGridViewAutoSizeColumnMode autoSizeModeNone = DataGridViewAutoSizeColumnMode.None;
			DataGridViewAutoSizeColumnMode autoSizeModeFill = DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewColumnSortMode _sortMode = DataGridViewColumnSortMode.NotSortable;

			const int MIN_WIDTH = 24;

			DataGridViewColumn column;
			DataGridViewTextBoxColumn column1 = new();

			column1.Name = "Key";
			column1.HeaderText = "Key";
			column1.AutoSizeMode = autoSizeModeNone;
			column1.Width = 80;
			column1.MinimumWidth = 80;
			column1.ReadOnly = false;
			column1.ValueType = typeof(string);
			column1.MaxInputLength = DEFAULT_KEY_LENGHT + 1;
			column1.SortMode = _sortMode;
			column = column1;
			column.Tag = Key_CheckValue_Delegate;
			dgv.Columns.Add(column);

			DataGridViewComboBoxColumn column2 = new();

			column2.Name = COL_NAME_PRKEY1;
			column2.HeaderText = COL_HEADER_PRKEY1;
			column2.AutoSizeMode = autoSizeModeNone;
			column2.Width = 80;
			column2.MinimumWidth = MIN_WIDTH;
			column2.ReadOnly = false;
			column2.ValueType = typeof(string);
			// Shows the drop-down button only in the current cell.
			column2.DisplayStyleForCurrentCellOnly = true;
			column2.SortMode = _sortMode;
			column = column2;
			column.Tag = StringListItem_CheckValue_Delegate;
			dgv.Columns.Add(column);

			column2 = new DataGridViewComboBoxColumn();

			column2.Name = COL_NAME_OPERATION1;
			column2.HeaderText = COL_HEADER_OPERATION1;
			column2.AutoSizeMode = autoSizeModeNone;
			column2.Width = 60;
			column2.MinimumWidth = MIN_WIDTH;
			column2.ReadOnly = false;
			column2.ValueType = typeof(string);
			column2.DisplayStyleForCurrentCellOnly = true;
			column2.SortMode = _sortMode;
			column = column2;
			column.Tag = StringListItem_CheckValue_Delegate;
			dgv.Columns.Add(column);

			column2 = new DataGridViewComboBoxColumn();

			column2.Name = COL_NAME_PRKEY2;
			column2.HeaderText = COL_HEADER_PRKEY2;
			column2.AutoSizeMode = autoSizeModeNone;
			column2.Width = 80;
			column2.MinimumWidth = MIN_WIDTH;
			column2.ReadOnly = false;
			column2.ValueType = typeof(string);
			column2.DisplayStyleForCurrentCellOnly = true;
			column2.SortMode = _sortMode;
			column = column2;
			column.Tag = StringListItem_CheckValue_Delegate;
			dgv.Columns.Add(column);

			column2 = new DataGridViewComboBoxColumn();

			column2.Name = COL_NAME_OPERATION2;
			column2.HeaderText = COL_HEADER_OPERATION2;
			column2.AutoSizeMode = autoSizeModeNone;
			column2.Width = 60;
			column2.MinimumWidth = MIN_WIDTH;
			column2.ReadOnly = false;
			column2.ValueType = typeof(string);
			column2.DisplayStyleForCurrentCellOnly = true;
			column2.SortMode = _sortMode;
			column = column2;
			column.Tag = StringListItem_CheckValue_Delegate;
			dgv.Columns.Add(column);

			column2 = new DataGridViewComboBoxColumn();

			column2.Name = COL_NAME_PRKEY3;
			column2.HeaderText = COL_HEADER_PRKEY3;
			column2.AutoSizeMode = autoSizeModeNone;
			column2.Width = 80;
			column2.MinimumWidth = MIN_WIDTH;
			column2.ReadOnly = false;
			column2.ValueType = typeof(string);
			column2.DisplayStyleForCurrentCellOnly = true;
			column2.SortMode = _sortMode;
			column = column2;
			column.Tag = StringListItem_CheckValue_Delegate;
			dgv.Columns.Add(column);

			DataGridViewTextBoxColumn column3 = new();

			column3.Name = "Notes";
			column3.HeaderText = "Notes";
			// Notes takes whatever width the fixed-width columns leave.
			column3.AutoSizeMode = autoSizeModeFill;
			column3.Width = 160;
			column3.MinimumWidth = 160;
			column3.ReadOnly = false;
			column3.ValueType = typeof(string);
			column3.MaxInputLength = COL_MAXINPUTLENGTH_NOTES;
			column3.SortMode = _sortMode;
			column = column3;
			column.Tag = Notes_CheckValue_Delegate;
			dgv.Columns.Add(column);
		}


		/// <summary>
		/// Reads the number from a key made of PC_ and exactly four digits. "PC_0042" returns true
		/// with 42, while "PC_42" or "PC_00042" returns false with 0. A null key makes
		/// Regex.IsMatch throw ArgumentNullException.
		/// </summary>
		public static bool IsDefaultKeyFormat(string key, out ushort keyNumber)
		{
			keyNumber = 0;

			bool res = System.Text.RegularExpressions.Regex.IsMatch(key, DEFAULT_KEY_REGEX);
			if (res)
			{
				// The match leaves exactly four digits, which always fit in a ushort.
				res = ushort.TryParse(key.Substring(DEFAULT_KEY_PREFIX.Length), out keyNumber);
			}
			return res;
		}


		/// <summary>
		/// Returns an empty string for a non-empty string in default key form. Otherwise it returns
		/// a message with &lt;TABLENAME&gt;, &lt;RECORDKEY&gt; and &lt;FIELDNAME&gt; placeholders
		/// for the caller to fill. nativeValue is always the input unchanged, and a value whose
		/// type is not exactly string gets the value-type message.
		/// </summary>
		static string Key_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
		{
			nativeValue = value;
			if (value == null)
			{
				return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'null' in field '<FIELDNAME>'!";
			}
			else if (value.GetType() == typeof(string))
			{
				if ((string)value == string.Empty)
				{
					return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'empty' in field '<FIELDNAME>'!";
				}
				else if (IsDefaultKeyFormat((string)value, out _))
				{
					return "";
				}
				else
				{
					return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid format in field '<FIELDNAME>'!";
				}
			}
			else
			{
				return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
			}
		}
		string _key;
		public string Key
		{
			get => _key;
			set
			{
				// Add functionality: used to copy record from one table to another...
				const string PREFIX = "PC_";
				// Only values of length 4 to 6 that start with the prefix, such as "PC_7" or
				// "PC_123", are passed through GetKey. Every other value is validated as given.
				if (value is not null && value.Length > 3 && value.Length < DEFAULT_KEY_LENGHT && value.Substring(0, PREFIX.Length) == PREFIX)
				{
					// The length check makes this substring safe and leaves at least one character
					// to parse. A value such as "PC_ab" fails TryParse, goes to the check
					// unchanged, and is rejected for its format.
					string valueNumber = value.Substring(3);
					if (ushort.TryParse(valueNumber, out ushort nValueNumber))
					{
						value = GetKey(PREFIX, nValueNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
					}
				}

				string resExceptionMessage;
				// If the check fails, the record key in the message is the value being set, since
				// that is the key that failed.
				if ((resExceptionMessage = Key_CheckValue(value, null, out object valueOut)) == "")
				{
					this._key = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", value);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", "Key"));
				}
			}
		}

		string _prKey1;
		public string PRKey1
		{
			get => this._prKey1;
			set
			{
				// Add functionality: used to copy record from one table to another...
				const string PREFIX = "PR_";
				// Same conversion as in Key but with the request prefix and the request key length
				// as the bound; GetKey gets this class's digit count.
				if (value is not null &&
					value.Length > 3 &&
					value.Length < PID_RequestBase.DEFAULT_KEY_LENGHT &&
					value.Substring(0, PREFIX.Length) == PREFIX)
				{
					string valueNumber = value.Substring(3);
					if (ushort.TryParse(valueNumber, out ushort nValueNumber))
					{
						value = GetKey(PREFIX, nValueNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
					}
				}

				string resExceptionMessage;
				// If Key has not been set yet, this._key is null, and String.Replace with null
				// removes the <RECORDKEY> placeholder from the message.
				if ((resExceptionMessage = StringListItem_CheckValue(value, _refPIDRequestListKeys, out object valueOut)) == "")
				{
					this._prKey1 = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this._key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", COL_HEADER_PRKEY1));
				}
			}
		}

		string _operation1;
		public string Operation1
		{
			get => this._operation1;
			set
			{
				string resExceptionMessage;
				// The allowed list is the Keys of this record's own operation list.
				if ((resExceptionMessage = StringListItem_CheckValue(value, this._operationList.Keys, out object valueOut)) == "")
				{
					this._operation1 = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this._key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", COL_HEADER_OPERATION1));
				}
			}
		}

		string _prKey2;
		/// <summary>
		/// Works as PRKey1 and reports errors under the second field's header.
		/// </summary>
		public string PRKey2
		{
			get => this._prKey2;
			set
			{
				// Add functionality: used to copy record from one table to another...
				const string PREFIX = "PR_";
				if (value is not null &&
					value.Length > 3 &&
					value.Length < PID_RequestBase.DEFAULT_KEY_LENGHT &&
					value.Substring(0, PREFIX.Length) == PREFIX)
				{
					string valueNumber = value.Substring(3);
					if (ushort.TryParse(valueNumber, out ushort nValueNumber))
					{
						value = GetKey(PREFIX, nValueNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
					}
				}

				string resExceptionMessage;
				if ((resExceptionMessage = StringListItem_CheckValue(value, _refPIDRequestListKeys, out object valueOut)) == "")
				{
					this._prKey2 = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this._key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", COL_HEADER_PRKEY2));
				}
			}
		}

		string _operation2;
		/// <summary>
		/// Works as Operation1 and reports errors under the second operator's header.
		/// </summary>
		public string Operation2
		{
			get => this._operation2;
			set
			{
				string resExceptionMessage;
				if ((resExceptionMessage = StringListItem_CheckValue(value, this._operationList.Keys, out object valueOut)) == "")
				{
					this._operation2 = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this._key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", COL_HEADER_OPERATION2));
				}
			}
		}

		string _prKey3;
		/// <summary>
		/// Works as PRKey1 and reports errors under the third field's header.
		/// </summary>
		public string PRKey3
		{
			get => this._prKey3;
			set
			{
				// Add functionality: used to copy record from one table to another...
				const string PREFIX = "PR_";
				if (value is not null &&
					value.Length > 3 &&
					value.Length < PID_RequestBase.DEFAULT_KEY_LENGHT &&
					value.Substring(0, PREFIX.Length) == PREFIX)
				{
					string valueNumber = value.Substring(3);
					if (ushort.TryParse(valueNumber, out ushort nValueNumber))
					{
						value = GetKey(PREFIX, nValueNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
					}
				}

				string resExceptionMessage;
				if ((resExceptionMessage = StringListItem_CheckValue(value, _refPIDRequestListKeys, out object valueOut)) == "")
				{
					this._prKey3 = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this._key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", COL_HEADER_PRKEY3));
				}
			}
		}

		protected string _notes;
		public string Notes
		{
			get => this._notes;
			set
			{
				string resExceptionMessage;
				// Notes has no allowed list, so the check gets null for it; this setter reads the
				// record key through Key.
				if ((resExceptionMessage = Notes_CheckValue(value, null, out object valueOut)) == "")
				{
					this._notes = (string)valueOut;
				}
				else
				{
					resExceptionMessage = resExceptionMessage.Replace("<TABLENAME>", "Composite PIDs (2)");
					resExceptionMessage = resExceptionMessage.Replace("<RECORDKEY>", this.Key);
					throw new BriveRa.EXC.ValueException(resExceptionMessage.Replace("<FIELDNAME>", "Notes"));
				}
			}
		}
	}
}
