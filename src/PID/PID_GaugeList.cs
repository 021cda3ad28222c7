/*
 * Holds gauge records and moves them to and from a DataGridView, while keeping a key list and the
 * highest number used by default-format keys. RowsAddToDataGridView loads the records into the
 * grid and then empties the list. UpdateFromDataGridView rebuilds the list from the grid's
 * committed or selected rows. UpdateKeysAndLastKeyNumber and UpdateKeys rebuild the key list from
 * the grid or from the list. The number they store is used for the default key of the grid's new
 * row and of imported rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using BriveRa;
using BriveRa.CTRL;


namespace BriveRa.PID
{
	public class PID_GaugeList : List<PID_Gauge>
	{
		public const int MAX_ITEMS_COUNT = 4096; // This value must not exceed 'HostItemsCountMax'!
		public const byte PID_GAUGE_MAX_QUANTITY = 6;

		/// <summary>
		/// Both update methods rebuild this list, and after each rebuild it starts with an empty
		/// entry followed by the keys.
		/// </summary>
		List<string> _keys = new() { string.Empty };
		public event ListChangedEventHandler ListChanged;
		private ushort _lastKeyNumber;
		public ushort LastKeyNumber { get => _lastKeyNumber; set => _lastKeyNumber = value; }
		public int MaxItemsCount => MAX_ITEMS_COUNT;
		public List<string> Keys => _keys;

		public PID_GaugeList() : base()
		{
			Globals.RefPIDGaugeList = this;
		}


		/// <summary>
		/// Rebuilds Keys from the grid rows and finds the highest number in a default-format key.
		/// It then fills the uncommitted new row with defaults under the next number, and that next
		/// number becomes LastKeyNumber. For example, with keys GC_0003, X and GC_0007, the new row
		/// is built from 8 and LastKeyNumber becomes 8; with no new row, it becomes 7. With
		/// includeNewRow true, the new row is read like the others and is not filled.
		/// </summary>
		public void UpdateKeysAndLastKeyNumber(DataGridView dgv, bool includeNewRow = false)
		{
			this._keys.Clear();
			this._keys.Add(string.Empty);

			if (dgv.Rows != null)
			{
				if (dgv.Rows.Count == 0)
				{
					this._lastKeyNumber = 0;
					return;
				}
				else if (dgv.Rows.Count == 1 && dgv.Rows[0].IsNewRow)
				{
					this._lastKeyNumber = 1;
					this.SetDefaultDataGridViewRow(dgv.Rows[0], this._lastKeyNumber, false);
					return;
				}
			}

			ushort suffixNumberTemp = 0;
			DataGridViewRow newRow = null;
			foreach (DataGridViewRow dgvr in dgv.Rows)
			{
				if (!dgvr.IsNewRow || includeNewRow)
				{
					if (PID_Gauge.IsDefaultKeyFormat((string)dgvr.Cells["Key"].Value, out ushort keyNumber))
					{
						if (keyNumber > suffixNumberTemp)
						{
							suffixNumberTemp = keyNumber;
						}
					}
					// Every row that is read adds its key, whether or not it has the default
					// format, so Keys can hold null or duplicate entries.
					this._keys.Add((string)dgvr.Cells["Key"].Value);
				}
				else
				{
					newRow = dgvr;
				}
			}

			// If no row has a default-format key, the numbering starts again at 1 for the new row.
			if (newRow != null)
			{
				this.SetDefaultDataGridViewRow(newRow, ++suffixNumberTemp, false);
			}
			this._lastKeyNumber = suffixNumberTemp;
		}


		public void ColumnsAddToDataGridView(DataGridView dgv)
		{
			PID_Gauge.ColumnsAddToDataGridView(dgv);
		}


		/// <summary>
		/// Adds one grid row per item and stops once the grid holds MaxItemsCount rows. It then
		/// empties the list, so items that did not fit are dropped from it too. Cells are filled by
		/// position, so this array must follow the grid's column order.
		/// </summary>
		public void RowsAddToDataGridView(DataGridView dgv)
		{
			foreach (var item in this)
			{
				if (dgv.Rows.Count >= this.MaxItemsCount)
				{
					break;
				}
				object[] columnsValue =
				{
					item.Key,
					item.Desc,
					item.Units,
					item.DigitVal,
					item.ValMin,
					item.ValMax,
					item.DecNumb,
					item.ZoneAColorID,
					item.ZoneBColorID,
					item.ZoneCColorID,
					item.ZoneBstart,
					item.ZoneCstart,
					item.AlarmMin,
					item.AlarmMinOn,
					item.AlarmMax,
					item.AlarmMaxOn,
					item.Weight,
					item.Notes
				};
				dgv.Rows.Add(columnsValue);
			}
			this.Clear();
		}


		/// <summary>
		/// Replaces the list contents with records built from the grid and skips the uncommitted
		/// new row. The indexes are sorted so records come in grid order: with rows 5 and 2
		/// selected, row 2 comes first.
		/// </summary>
		public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
		{
			this.Clear();

			if (onlySelected)
			{
				List<int> selectedRows = new();

				foreach (DataGridViewRow dgvr in dgv.SelectedRows)
				{
					if (!dgvr.IsNewRow)
					{
						selectedRows.Add(dgvr.Index);
					}
				}
				selectedRows.Sort();

				foreach (var i in selectedRows)
				{
					PID_Gauge newPIDGauge = new(dgv.Rows[i]);
					this.Add(newPIDGauge);
				}
			}
			else
			{
				int iLast = dgv.Rows.Count - 1;
				if (iLast >= 0 && dgv.Rows[iLast].IsNewRow)
				{
					iLast--;
				}
				for (int i = 0; i <= iLast; i++)
				{
					PID_Gauge newPIDGauge = new(dgv.Rows[i]);
					this.Add(newPIDGauge);
				}
			}
		}


		/// <summary>
		/// Copies each cell of sourceRow into destRow by index, so destRow needs at least as many
		/// cells. It then swaps the copied key for one built from LastKeyNumber and rebuilds Keys
		/// from destRow's grid. Returns the old key and the new key, in that order.
		/// </summary>
		public string[] ImportDataGridViewRow(DashboardConfiguratorPanel dcp, DataGridViewRow sourceRow, DataGridViewRow destRow, Dictionary<string, string> pairOfKeysDictUnused1, Dictionary<string, string> pairOfKeysDictUnused2)
		{
			int iCell;
			for (iCell = 0; iCell < sourceRow.Cells.Count; iCell++)
			{
				destRow.Cells[iCell].Value = sourceRow.Cells[iCell].Value;
			}
			PID_Gauge newItem = new(this._lastKeyNumber);
			string[] compositeTranslationDone = new string[] { (string)destRow.Cells["Key"].Value, newItem.Key };
			destRow.Cells["Key"].Value = newItem.Key;
			this.UpdateKeysAndLastKeyNumber(destRow.DataGridView, includeNewRow: false);
			return compositeTranslationDone;
		}


		/// <summary>
		/// Writes a record built from lastKeyNumber into the named cells, so the grid needs columns
		/// with these names.
		/// </summary>
		public void SetDefaultDataGridViewRow(DataGridViewRow dgvr, ushort lastKeyNumber, bool addToKeys)
		{
			PID_Gauge piDGauge = new(lastKeyNumber);
			dgvr.Cells["Key"].Value = piDGauge.Key;
			dgvr.Cells["Desc"].Value = piDGauge.Desc;
			dgvr.Cells["Units"].Value = piDGauge.Units;
			dgvr.Cells["DigitVal"].Value = piDGauge.DigitVal;
			dgvr.Cells["ValMin"].Value = piDGauge.ValMin;
			dgvr.Cells["ValMax"].Value = piDGauge.ValMax;
			dgvr.Cells["DecNumb"].Value = piDGauge.DecNumb;
			dgvr.Cells["ZoneAColorID"].Value = piDGauge.ZoneAColorID;
			dgvr.Cells["ZoneBColorID"].Value = piDGauge.ZoneBColorID;
			dgvr.Cells["ZoneCColorID"].Value = piDGauge.ZoneCColorID;
			dgvr.Cells["ZoneBstart"].Value = piDGauge.ZoneBstart;
			dgvr.Cells["ZoneCstart"].Value = piDGauge.ZoneCstart;
			dgvr.Cells["AlarmMin"].Value = piDGauge.AlarmMin;
			dgvr.Cells["AlarmMinOn"].Value = piDGauge.AlarmMinOn;
			dgvr.Cells["AlarmMax"].Value = piDGauge.AlarmMax;
			dgvr.Cells["AlarmMaxOn"].Value = piDGauge.AlarmMaxOn;
			dgvr.Cells["Weight"].Value = piDGauge.Weight;
			dgvr.Cells["Notes"].Value = piDGauge.Notes;

			if (addToKeys)
			{
				this._keys.Add(piDGauge.Key);
			}
		}


		public PID_Gauge GetItemByKey(string key)
		{
			return this.Find(i => i.Key == key);
		}


		public List<string> GetKeysList(DataGridView dgv)
		{
			List<string> keys = new();
			foreach (DataGridViewRow dgvrow in dgv.Rows)
			{
				// The uncommitted new row may hold no key yet; it has none to list.
				if (dgvrow.Cells["Key"].Value != null)
				{
					keys.Add(dgvrow.Cells["Key"].Value.ToString());
				}
			}
			return keys;
		}


		/// <summary>
		/// Increments before returning: with 12 stored, it stores and returns 13.
		/// </summary>
		public ushort GetNextKeyNumber()
		{
			return ++this._lastKeyNumber;
		}


		/// <summary>
		/// Rebuilds Keys from the items instead of a grid and keeps the empty first entry. An empty
		/// list leaves LastKeyNumber as it was.
		/// </summary>
		public void UpdateKeys()
		{
			this._keys.Clear();
			this._keys.Add(string.Empty);
			foreach (var item in this)
			{
				this._keys.Add(item.Key);
			}
			if (this.Count > 0)
			{
				// The largest default-format key sets LastKeyNumber, whatever order the items are
				// in: "GC_0012" sets it to 12. Other keys are skipped.
				this._lastKeyNumber = this._keys.Max(key => PID_Gauge.IsDefaultKeyFormat(key, out ushort keyNumber) ? keyNumber : (ushort)0);
			}
		}
	}
}
