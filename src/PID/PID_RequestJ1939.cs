/*
 * Holds one J1939 request row whose nullable fields only take values that pass a check function.
 * Each check returns an empty string on success, or a message template with TABLENAME, RECORDKEY
 * and FIELDNAME placeholders that the setter fills in and throws as a ValueException.
 * ColumnsAddToDataGridView slots this class's columns among the base columns and tags each one
 * with its check delegate. PID_RequestJ1939List moves items between a grid and itself, and is
 * emptied in both directions. The converter reads and writes that list as a JSON array of
 * individual requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using BriveRa.EXC;

namespace BriveRa.PID
{
	public class PID_RequestJ1939: PID_RequestBase
	{
		/// <summary>
		/// Shared by all instances; its Keys are the only list the Source setter checks values
		/// against.
		/// </summary>
		static readonly PID_SourceList SourceIDs = new PID_SourceList(true);

		const uint CLASS_VERSION_001_FIRST = 1;

		const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;


		public const string COL_NAME_SOURCE = "Source";
		public const string COL_HEADER_SOURCE = "Source";

		/// <summary>
		/// The new modifier hides the base constants of the same names, so any reference through
		/// PID_RequestJ1939 gets these values.
		/// </summary>
		public new const string COL_NAME_PGN = "PGN";
		public new const string COL_HEADER_PGN = "PGN";
		public new const int COL_MAXINPUTLENGTH_PGN = 6;

		public const string COL_NAME_RADDR = "RAddr";
		public const string COL_HEADER_RADDR = "Remote Address";
		public const int COL_MAXINPUTLENGTH_RADDR = 4;

		/// <summary>
		/// Four characters are enough for LENGTH_MAX_VALUE, 1785, as a decimal number.
		/// </summary>
		public new const int COL_MAXINPUTLENGTH_LENGTH = 4;

		public new const string COL_NAME_MASK = "Mask";
		public new const string COL_HEADER_MASK = "Mask";
		public new const int COL_MAXINPUTLENGTH_MASK = 160;

		public new const string COL_NAME_VALIDITYTIME = "ValidityTime";
		public new const string COL_HEADER_VALIDITYTIME = "Validity Time";
		/// <summary>
		/// Five characters fit the largest ushort, 65535, which ValidityTime is checked as.
		/// </summary>
		public new const int COL_MAXINPUTLENGTH_VALIDITYTIME = 5;

		public new const string COL_NAME_ISACTIVE = "IsActive";
		public new const string COL_HEADER_ISACTIVE = "Is Active";


		//Backing fields
		string _source;
		/// <summary>
		/// Null means unset. The setters store only checked values, but the grid-row constructor
		/// writes these fields directly.
		/// </summary>
		ushort? _pgn;
		byte? _rAddr;
		ushort? _length;
		uint? _mask;
		ushort? _validityTime;
		bool? _isActive;


		#region Properties
		public string Source
		{
			get
			{
				return _source;
			}
			set
			{
				// valuesList is SourceIDs.Keys here. The check's converted value is stored, not
				// the raw input.
				string validity = StringListItem_CheckValue(value, SourceIDs.Keys, out object nativeValue);
				if(validity == "")
				{
					_source = (string)nativeValue;
				}
				else
				{
					// Placeholders are replaced one at a time, so the table name and this row's
					// _key are in the message before the field name is added.
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", "Source"));
				}
			}
		}

		public ushort? PGN
		{
			get
			{
				return _pgn;
			}
			set
			{
				// No value list is passed, so only format and type are checked.
				string validity = UInt16Hex_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_pgn = (ushort?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", "PGN"));
				}
			}
		}

		public byte? RAddr
		{
			get
			{
				return _rAddr;
			}
			set
			{
				string validity = ByteHex_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_rAddr = (byte?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					// The message names the field by its header text rather than its column name.
					throw new ValueException(validity.Replace("<FIELDNAME>", COL_HEADER_RADDR));
				}
			}
		}

		/// <summary>
		/// Gets Length's native value. Null passes as null, an empty string becomes null, and other
		/// strings are parsed as decimal. A ushort passes as it is, and any other type is rejected.
		/// For example, "2000" parses but fails the range test and reports 0 to 1785, while "12"
		/// returns an empty string with nativeValue set to 12. valuesList and name are not read.
		/// The signature matches CheckValueDelegate so the method can back a column tag.
		/// </summary>
		static string Length_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
		{
			nativeValue = value;
			if(value == null)
			{
				return "";
			}

			// The setter boxes a ushort?, which yields either null or a ushort, so from that path
			// the type checks below only see those.
			if(value.GetType() == typeof(string))
			{
				if((string)value == string.Empty)
				{
					nativeValue = null;
					return "";
				}

				bool castIsOk = ushort.TryParse((string)value, System.Globalization.NumberStyles.Integer, null, out ushort natValue);
				if(castIsOk)
				{
					nativeValue = natValue;
				}
				else
				{
					return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
				}
			}
			else if(value.GetType() != typeof(ushort))
			{
				return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
			}

			// Reached for a parsed string or a ushort. Both leave a ushort in nativeValue, so the
			// cast holds.
			if(((ushort)nativeValue >= LENGTH_MIN_VALUE) && ((ushort)nativeValue <= LENGTH_MAX_VALUE))
			{
				return "";
			}

			return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue not expected in field '<FIELDNAME>'!\r\nValid values are: <VALIDVALUES>.".Replace("<VALIDVALUES>", LENGTH_MIN_VALUE.ToString() + " to " + LENGTH_MAX_VALUE.ToString());
		}
		const ushort LENGTH_MIN_VALUE = 0;
		const ushort LENGTH_MAX_VALUE = 1785;
		public ushort? Length
		{
			get
			{
				return _length;
			}
			set
			{
				string validity = PID_RequestJ1939.Length_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_length = (ushort?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", "Length"));
				}
			}
		}

		/// <summary>
		/// Like Length_CheckValue, but for uint, with hex input allowed and no range limit. Null
		/// and "" give null, and any boxed type other than uint is rejected, including an int of
		/// the same value.
		/// </summary>
		protected static string UInt32Hex_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
		{
			nativeValue = value;
			if(value == null)
			{
				return "";
			}

			if(value.GetType() == typeof(string))
			{
				if((string)value == string.Empty)
				{
					nativeValue = null;
					return "";
				}

				// A "0x" prefix selects hex and a bare number is read as decimal. For example,
				// "0x1F" splits into "" and "1f", giving 31, while "31" also gives 31. More than
				// one "0x" gives three or more parts and is rejected, and so is text before the
				// "0x". "0x" alone leaves an empty hex part, which fails to parse.
				string[] splits = ((string)value).ToLower().Split(new string[] { "0x" }, StringSplitOptions.None);
				bool castIsOk;
				uint natValue;
				if(splits.Count() == 2 && splits[0] == string.Empty)
				{
					castIsOk = uint.TryParse(splits[1], System.Globalization.NumberStyles.HexNumber, null, out natValue);
				}
				else if(splits.Count() == 1)
				{
					castIsOk = uint.TryParse(splits[0], System.Globalization.NumberStyles.Integer, null, out natValue);
				}
				else
				{
					return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' is not in a castable format!";
				}

				if(castIsOk)
				{
					nativeValue = natValue;
				}
				else
				{
					return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
				}
			}
			else if(value.GetType() != typeof(uint))
			{
				return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
			}

			return "";
		}
		public uint? Mask
		{
			get
			{
				return _mask;
			}
			set
			{
				// This is the same function that tags the Mask grid column, so grid entry and the
				// setter apply one rule.
				string validity = UInt32Hex_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_mask = (uint?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", "Mask"));
				}
			}
		}

		public ushort? ValidityTime
		{
			get
			{
				return _validityTime;
			}
			set
			{
				// Unlike PGN, this value goes through the decimal UInt16 check from the base
				// class.
				string validity = UInt16_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_validityTime = (ushort?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", COL_HEADER_VALIDITYTIME));
				}
			}
		}

		public bool? IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				string validity = Bool_CheckValue((object)value, null, out object nativeValue);
				if(validity == "")
				{
					_isActive = (bool?)nativeValue;
				}
				else
				{
					validity = validity.Replace("<TABLENAME>", "PID Requests (1)");
					validity = validity.Replace("<RECORDKEY>", _key);
					throw new ValueException(validity.Replace("<FIELDNAME>", COL_HEADER_ISACTIVE));
				}
			}
		}
		#endregion Properties

		/// <summary>
		/// These hide the base delegates of the same names. ColumnsAddToDataGridView puts them in
		/// the Length and Mask column tags.
		/// </summary>
		new static CheckValueDelegate Length_CheckValue_Delegate = new CheckValueDelegate(PID_RequestJ1939.Length_CheckValue);
		new static CheckValueDelegate Uint32Hex_CheckValue_Delegate = new CheckValueDelegate(PID_RequestJ1939.UInt32Hex_CheckValue);


		/// <summary>
		/// Base columns are added first, then each insert shifts later columns right. The indices
		/// therefore depend on the blocks running in this order. The final column order must match
		/// the cellValues array in RowsAddToDataGridView, because rows are added by position.
		/// </summary>
		public static void ColumnsAddToDataGridView(DataGridView dgv)
		{
			PID_RequestBase.ColumnsAddToDataGridView(dgv);


			DataGridViewAutoSizeColumnMode autoSizeColumnMode= DataGridViewAutoSizeColumnMode.None;
			DataGridViewColumnSortMode sortMode = DataGridViewColumnSortMode.NotSortable;
			int minWidth = 24;

			DataGridViewColumn col;

			DataGridViewComboBoxColumn colComboBox = new DataGridViewComboBoxColumn();
			colComboBox.Name = PID_RequestJ1939.COL_NAME_SOURCE;
			colComboBox.HeaderText = PID_RequestJ1939.COL_HEADER_SOURCE;
			colComboBox.AutoSizeMode = autoSizeColumnMode;
			colComboBox.Width = 72;
			colComboBox.MinimumWidth = minWidth;
			colComboBox.ReadOnly = false;
			colComboBox.ValueType = typeof(string);
			colComboBox.DisplayStyleForCurrentCellOnly = true;
			colComboBox.SortMode = sortMode;
			col = colComboBox;
			// The Tag carries the function that checks this column's values. It matches the one
			// the matching property setter calls.
			col.Tag = PID_TableRowBase.StringListItem_CheckValue_Delegate;
			dgv.Columns.Insert(1, col);

			DataGridViewTextBoxColumn colTextBox = new DataGridViewTextBoxColumn();
			colTextBox.Name = PID_RequestJ1939.COL_NAME_PGN;
			colTextBox.HeaderText = PID_RequestJ1939.COL_HEADER_PGN;
			colTextBox.AutoSizeMode = autoSizeColumnMode;
			colTextBox.Width = 56;
			colTextBox.MinimumWidth = minWidth;
			colTextBox.ReadOnly = false;
			colTextBox.ValueType = typeof(ushort?);
			colTextBox.MaxInputLength = PID_RequestJ1939.COL_MAXINPUTLENGTH_PGN;
			colTextBox.SortMode = sortMode;
			col = colTextBox;
			col.Tag = PID_RequestBase.UInt16Hex_CheckValue_Delegate;
			dgv.Columns.Insert(2, col);

			colTextBox = new DataGridViewTextBoxColumn();
			colTextBox.Name = PID_RequestJ1939.COL_NAME_RADDR;
			colTextBox.HeaderText = PID_RequestJ1939.COL_HEADER_RADDR;
			colTextBox.AutoSizeMode = autoSizeColumnMode;
			colTextBox.Width = 56;
			colTextBox.MinimumWidth = minWidth;
			colTextBox.ReadOnly = false;
			colTextBox.ValueType = typeof(byte?);
			colTextBox.MaxInputLength = PID_RequestJ1939.COL_MAXINPUTLENGTH_RADDR;
			colTextBox.SortMode = sortMode;
			col = colTextBox;
			col.Tag = PID_TableRowBase.ByteHex_CheckValue_Delegate;
			dgv.Columns.Insert(3, col);

			colTextBox = new DataGridViewTextBoxColumn();
			// Uses literal text instead of a constant. The grid-row constructor reads the cell by
			// this same "Length" name, so both must change together.
			colTextBox.Name = "Length";
			colTextBox.HeaderText = "Length";
			colTextBox.AutoSizeMode = autoSizeColumnMode;
			colTextBox.Width = 52;
			colTextBox.MinimumWidth = minWidth;
			colTextBox.ReadOnly = false;
			colTextBox.ValueType = typeof(ushort?);
			colTextBox.MaxInputLength = PID_RequestJ1939.COL_MAXINPUTLENGTH_LENGTH;
			colTextBox.SortMode = sortMode;
			col = colTextBox;
			col.Tag = PID_RequestJ1939.Length_CheckValue_Delegate;
			dgv.Columns.Insert(5, col);

			colTextBox = new DataGridViewTextBoxColumn();
			colTextBox.Name = PID_RequestJ1939.COL_NAME_MASK;
			colTextBox.HeaderText = PID_RequestJ1939.COL_HEADER_MASK;
			colTextBox.AutoSizeMode = autoSizeColumnMode;
			colTextBox.Width = 72;
			colTextBox.MinimumWidth = minWidth;
			colTextBox.ReadOnly = false;
			colTextBox.ValueType = typeof(uint?);
			colTextBox.MaxInputLength = PID_RequestJ1939.COL_MAXINPUTLENGTH_MASK;
			colTextBox.SortMode = sortMode;
			col = colTextBox;
			col.Tag = PID_RequestJ1939.Uint32Hex_CheckValue_Delegate;
			dgv.Columns.Insert(6, col);

			colTextBox = new DataGridViewTextBoxColumn();
			colTextBox.Name = PID_RequestJ1939.COL_NAME_VALIDITYTIME;
			colTextBox.HeaderText = PID_RequestJ1939.COL_HEADER_VALIDITYTIME;
			colTextBox.AutoSizeMode = autoSizeColumnMode;
			colTextBox.Width = 52;
			colTextBox.MinimumWidth = minWidth;
			colTextBox.ReadOnly = false;
			colTextBox.ValueType = typeof(ushort?);
			colTextBox.MaxInputLength = PID_RequestJ1939.COL_MAXINPUTLENGTH_VALIDITYTIME;
			colTextBox.SortMode = sortMode;
			col = colTextBox;
			col.Tag = PID_RequestBase.UInt16_CheckValue_Delegate;
			dgv.Columns.Insert(7, col);

			DataGridViewCheckBoxColumn colCheckBox = new DataGridViewCheckBoxColumn();
			colCheckBox.Name = PID_RequestJ1939.COL_NAME_ISACTIVE;
			colCheckBox.HeaderText = PID_RequestJ1939.COL_HEADER_ISACTIVE;
			colCheckBox.AutoSizeMode = autoSizeColumnMode;
			colCheckBox.Width = 48;
			colCheckBox.MinimumWidth = minWidth;
			colCheckBox.ReadOnly = false;
			colCheckBox.ValueType = typeof(bool?);
			colCheckBox.SortMode = sortMode;
			col = colCheckBox;
			col.Tag = PID_TableRowBase.Bool_CheckValue_Delegate;
			// Index 10 places IsActive after the base columns that come before it, ahead of the
			// last cell in cellValues.
			dgv.Columns.Insert(10, col);
		}




		#region Constructors
		/// <summary>
		/// The base reads its own cells first. These casts assume each cell already holds its
		/// column's ValueType, because the values go straight into the backing fields without the
		/// setter checks.
		/// </summary>
		public PID_RequestJ1939(DataGridViewRow dgvr) : base(dgvr)
		{
			_source = (string)dgvr.Cells[PID_RequestJ1939.COL_NAME_SOURCE].Value;
			_pgn = (ushort?)GetValue(dgvr.Cells[PID_RequestJ1939.COL_NAME_PGN].Value);
			_rAddr = (byte?)GetValue(dgvr.Cells[PID_RequestJ1939.COL_NAME_RADDR].Value);
			_length = (ushort?)GetValue(dgvr.Cells["Length"].Value);
			_mask = (uint?)GetValue(dgvr.Cells[PID_RequestJ1939.COL_NAME_MASK].Value);
			_validityTime = (ushort?)GetValue(dgvr.Cells[PID_RequestJ1939.COL_NAME_VALIDITYTIME].Value);
			_isActive = (bool?)GetValue(dgvr.Cells[PID_RequestJ1939.COL_NAME_ISACTIVE].Value);
		}

		/// <summary>
		/// Parameter names match property names so System.Text.Json can bind them. Every value then
		/// goes through a public setter, so bad JSON input throws ValueException.
		/// </summary>
		[JsonConstructor]
		public PID_RequestJ1939(string key, string source, ushort? pgn, byte? rAddr, ushort? start, ushort? length, uint? mask, ushort? validityTime, float? offset, float? scale, bool? isActive, string notes): base(key, start, offset, scale, notes)
		{
			// Key is set first so that any later setter that throws reports this record's key in
			// its message.
			Key = key;
			Source = source;
			PGN = pgn;
			RAddr = rAddr;
			Start = start;
			Length = length;
			Mask = mask;
			ValidityTime = validityTime;
			Offset = offset;
			Scale = scale;
			IsActive = isActive;
			Notes = notes;
		}

		public PID_RequestJ1939(ushort keyNumber) : base(keyNumber)
		{
			// Source starts as "" rather than null. Every other field of this class stays null.
			_key = PID_TableRowBase.GetKey(DEFAULT_KEY_PREFIX, keyNumber, COL_MAXINPUTLENGTH_NOTES, 4);
			_source = "";
		}
		#endregion Constructors
	}




	/// <summary>
	/// CanConvert accepts only PID_RequestJ1939List, so T is expected to be that list type.
	/// </summary>
	public class PID_RequestJ1939Converter<T> : System.Text.Json.Serialization.JsonConverter<T> where T : class
	{
		public override bool CanConvert(Type typeToConvert)
		{
			return typeToConvert == typeof(PID_RequestJ1939List);
		}

		public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			// ParseValue takes the whole current JSON value. EnumerateArray throws
			// InvalidOperationException if that value is not an array.
			using(JsonDocument document = JsonDocument.ParseValue(ref reader))
			{
				JsonElement rootElement = document.RootElement;
				JsonElement.ArrayEnumerator arrayEnumerator = rootElement.EnumerateArray();
				JsonElement[] array = arrayEnumerator.ToArray();

				PID_RequestJ1939List list = new PID_RequestJ1939List();
				foreach(JsonElement element in array)
				{
					string json = element.GetRawText();
					// Each element goes through the JsonConstructor and its checked setters.
					// Because CanConvert rejects the item type, passing the same options does not
					// send elements back to this converter.
					PID_RequestJ1939 dlm = (PID_RequestJ1939)JsonSerializer.Deserialize(json, typeof(PID_RequestJ1939), options);
					list.Add(dlm);
				}

				// Casting through dynamic makes the conversion to T happen at runtime, which works
				// when T is the list type.
				return (T)(dynamic)list;
			}
		}

		public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
		{
			// A string is excluded because it is also an IEnumerable (of chars) but must stay a
			// plain JSON string. Other enumerables become arrays with each item serialized on its
			// own.
			if(((object)value).GetType() != typeof(string) && (value as System.Collections.IEnumerable != null))
			{
				writer.WriteStartArray();

				foreach(var o in (value as System.Collections.IEnumerable))
				{
					JsonSerializer.Serialize(writer, o, options);
				}

				writer.WriteEndArray();
			}
			else
			{
				JsonSerializer.Serialize(writer, (object)value, options);
			}
		}
	}


	public class PID_RequestJ1939List : PID_RequestBaseList
	{
		public void ColumnsAddToDataGridView(DataGridView dgv)
		{
			PID_RequestJ1939.ColumnsAddToDataGridView(dgv);
		}

		public void RowsAddToDataGridView(DataGridView dgv)
		{
			foreach(PID_RequestJ1939 item in this)
			{
				// Rows.Count includes rows already in the grid. Once it reaches MaxItemsCount, the
				// remaining items are not added.
				if(dgv.Rows.Count >= this.MaxItemsCount)
				{
					break;
				}

				object[] cellValues = { item.Key, item.Source, item.PGN, item.RAddr, item.Start, item.Length, item.Mask, item.ValidityTime, item.Offset, item.Scale, item.IsActive, item.Notes };


				dgv.Rows.Add(cellValues);
			}


			// The list is emptied after the transfer, including any items skipped by the limit, so
			// the grid holds the only copy.
			Clear();
		}

		public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
		{
			// The list is rebuilt from scratch, so items not found in the grid are dropped.
			Clear();

			if(onlySelected)
			{
				List<int> rowIndices = new List<int>();
				foreach(DataGridViewRow row in dgv.SelectedRows)
				{
					if(row.IsNewRow == false)
					{
						rowIndices.Add(row.Index);
					}
				}
				// SelectedRows does not follow grid order, so the indices are sorted to add items
				// top to bottom.
				rowIndices.Sort();

				foreach(int rowIndex in rowIndices)
				{
					PID_RequestJ1939 item = new PID_RequestJ1939(dgv.Rows[rowIndex]);
					base.Add(item);
				}
			}
			else
			{
				// Leaves out a trailing new-row placeholder. For example, three data rows plus the
				// placeholder give Count 4, so rows 0 to 2 are read.
				int lastRowIndex = dgv.Rows.Count - 1;
				if(lastRowIndex >= 0 && dgv.Rows[lastRowIndex].IsNewRow)
				{
					lastRowIndex -= 1;
				}

				for(int rowIndex = 0; rowIndex <= lastRowIndex; rowIndex++)
				{
					PID_RequestJ1939 item = new PID_RequestJ1939(dgv.Rows[rowIndex]);
					base.Add(item);
				}
			}
		}
	}
}
