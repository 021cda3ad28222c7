/*
 * Converts between the hexadecimal text shown in the PID request grid and the numbers stored in
 * its cells, and switches cells on or off when a row's type changes. Which columns hold which
 * values depends on _isJ1939. In that mode column 6 holds a 32-bit CAN ID, column 2 a 16-bit PGN
 * and column 3 a byte. Otherwise columns 2 and 3 hold 32-bit values, column 5 a 16-bit request and
 * column 4 a byte. CellParsing turns typed text into these numbers and CellFormatting turns them
 * back into 0x-prefixed text, so both must agree on the column map and the widths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Text.Json;

namespace BriveRa.CTRL
{
  public partial class DashboardConfiguratorPanel : UserControl
  {
    #region Private methods

    /// <summary>
    /// Shows stored numbers as fixed-width uppercase hex with a 0x prefix, padded to the width of
    /// the column's type: a uint 26 becomes 0x0000001A, a ushort 26 becomes 0x001A and a byte 26
    /// becomes 0x1A. The casts are unboxing casts, so the cell must hold exactly that type;
    /// CellParsing stores values of those same types.
    /// </summary>
    private void dgvPIDRequests_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Null and empty cells keep the grid's default display.
      if ((e.Value == null) || ((e.Value.GetType() == typeof(System.String)) && ((System.String)(e.Value) == String.Empty)))
        return;

      if (_isJ1939.Value)
      {
        if (e.ColumnIndex == 6)
        {
          // A string here is text not converted to the column's number, so it is shown exactly
          // as typed.
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // CanId
          uint canId = (uint)e.Value;
          e.Value = "0x" + canId.ToString("X8");
          e.FormattingApplied = true;
        }
        else if (e.ColumnIndex == 2)
        {
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // PGN
          ushort pgn = (ushort)e.Value;
          e.Value = "0x" + pgn.ToString("X4");
          e.FormattingApplied = true;
        }
        else if (e.ColumnIndex == 3)
        {
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // Mod
          byte mode = (byte)e.Value;
          e.Value = "0x" + mode.ToString("X2");
          e.FormattingApplied = true;
        }
      }
      else
      {
        // Outside J1939 mode the same widths sit in other columns, and both 32-bit values share
        // one branch for columns 2 and 3.
        if ((e.ColumnIndex == 2) || (e.ColumnIndex == 3))
        {
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // Tx & Rx
          uint tx = (uint)e.Value;
          e.Value = "0x" + tx.ToString("X8");
          e.FormattingApplied = true;
        }
        else if (e.ColumnIndex == 5)
        {
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // Request
          ushort request = (ushort)e.Value;
          e.Value = "0x" + request.ToString("X4");
          e.FormattingApplied = true;
        }
        else if (e.ColumnIndex == 4)
        {
          if (e.Value.GetType() == typeof(System.String))
          {
            e.FormattingApplied = true;
            return;
          }

          // Mod
          byte mode = (byte)e.Value;
          e.Value = "0x" + mode.ToString("X2");
          e.FormattingApplied = true;
        }
      }
    }

    /// <summary>
    /// After the Type column (index 1) is edited, sets the on/off state of the row's other cells
    /// from the chosen type by calling _SetOnOffReadOnlyCells over a column range on this row only.
    /// Rows of type ECU get the flag false on columns 2 to 10, and any type other than ECU or
    /// Constant gets it true on the same range.
    /// </summary>
    public void dgvPIDRequests_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == 1) // Type
      {
        if (_isJ1939.Value)
        {
          // The cast gives null for an empty Type cell; null matches neither name, so such a row
          // takes the middle branch, with the flag true on columns 2 to 10.
          if ((String)((DataGridView)sender)[1, e.RowIndex].Value == "Constant")
          {
            // For Constant in J1939 mode, column 9 alone gets the flag false while columns 2 to 8
            // and 10 get it true; the three calls cover columns 2 to 10 without overlap.
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 8, e.RowIndex, e.RowIndex, true, false);
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 9, 9, e.RowIndex, e.RowIndex, false, false);
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 10, 10, e.RowIndex, e.RowIndex, true, false);
          }
          else if ((String)((DataGridView)sender)[1, e.RowIndex].Value != "ECU")
          {
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 10, e.RowIndex, e.RowIndex, true, false);
          }
          else
          {
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 10, e.RowIndex, e.RowIndex, false, false);
          }
        }
        else
        {
          if ((String)((DataGridView)sender)[1, e.RowIndex].Value == "Constant")
          {
            // Outside J1939 mode a Constant row has column 10 as the only column with the flag
            // false.
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 9, e.RowIndex, e.RowIndex, true, false);
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 10, 10, e.RowIndex, e.RowIndex, false, false);
          }
          else if ((String)((DataGridView)sender)[1, e.RowIndex].Value != "ECU")
          {
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 10, e.RowIndex, e.RowIndex, true, false);
          }
          else
          {
            _SetOnOffReadOnlyCells((DataGridView)sender, _dgvPIDRequestsCellStyleStandard, _dgvPIDRequestsCellStyleForReadOnly, 2, 10, e.RowIndex, e.RowIndex, false, false);
          }
        }
      }
    }

    /// <summary>
    /// Turns typed text into the number type that CellFormatting expects for the column: uint for
    /// the 32-bit columns, ushort for the request or PGN column and byte for the mode column. Text
    /// starting with 0x is read as hex and other text as decimal. When a parse fails,
    /// ParsingApplied stays false and the grid's own parsing handles the value.
    /// </summary>
    private void dgvPIDRequests_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      // If no Value, do nothing
      if ((e.Value == null) || ((e.Value.GetType() == typeof(System.String)) && ((System.String)(e.Value) == String.Empty)))
        return;

      if ((!_isJ1939.Value && ((e.ColumnIndex == 2) || (e.ColumnIndex == 3))) || (_isJ1939.Value && (e.ColumnIndex == 6)))//Rx & Tx || CAN ID
      {
        DataGridView dgv = (DataGridView)sender;
        // The prefix is tested on the editor's text after lowercasing, so 0X works as well as 0x,
        // while the digits themselves are read from e.Value.
        string strEditedFormattedValue = dgv.CurrentCell.EditedFormattedValue.ToString().ToLower();

        // "0x" on its own is not longer than the prefix, so it goes to the decimal branch, which
        // leaves it to the grid's own parsing.
        if ((strEditedFormattedValue.Length > "0x".Length) && (strEditedFormattedValue.Substring(0, "0x".Length) == "0x"))
        {
          uint value;
          // For example, 0x1A stores 26; hex digits that overflow uint fall through to the grid's
          // parsing.
          if (UInt32.TryParse(_GetHexStringWithoutPrefix(e.Value.ToString()), NumberStyles.HexNumber, null, out value))
          {
            e.Value = value;
            e.ParsingApplied = true;
            return;
          }
        }
        // Text without the prefix is decimal, as the column's check reads it. Text that is no
        // plain number either is left to the grid's own parsing.
        else if (UInt32.TryParse(e.Value.ToString(), NumberStyles.Integer, null, out uint decimalValue))
        {
          e.Value = decimalValue;
          e.ParsingApplied = true;
          return;
        }
      }
      else if ((!_isJ1939.Value && (e.ColumnIndex == 5)) || (_isJ1939.Value && (e.ColumnIndex == 2))) // Request || PGN
      {
        DataGridView dgv = (DataGridView)sender;
        string strEditedFormattedValue = dgv.CurrentCell.EditedFormattedValue.ToString().ToLower();

        if ((strEditedFormattedValue.Length > "0x".Length) && (strEditedFormattedValue.Substring(0, "0x".Length) == "0x"))
        {
          ushort value = 0;
          // A value such as 0x1FFFF overflows ushort, so it is not applied here.
          if (UInt16.TryParse(_GetHexStringWithoutPrefix(e.Value.ToString()), NumberStyles.HexNumber, null, out value))
          {
            e.Value = value;
            e.ParsingApplied = true;
            return;
          }
        }
        else if (UInt16.TryParse(e.Value.ToString(), NumberStyles.Integer, null, out ushort decimalValue))
        {
          e.Value = decimalValue;
          e.ParsingApplied = true;
          return;
        }
      }
      else if ((!_isJ1939.Value && (e.ColumnIndex == 4)) || (_isJ1939.Value && (e.ColumnIndex == 3))) // Mode || Service
      {
        // Values here must fit a byte, such as 0xFF or 255; 0x100 or 300 fails both parses and is
        // left to the grid.
        DataGridView dgv = (DataGridView)sender;
        string strEditedFormattedValue = dgv.CurrentCell.EditedFormattedValue.ToString().ToLower();

        if ((strEditedFormattedValue.Length > "0x".Length) && (strEditedFormattedValue.Substring(0, "0x".Length) == "0x"))
        {
          byte value = 0;
          if (Byte.TryParse(_GetHexStringWithoutPrefix(e.Value.ToString()), NumberStyles.HexNumber, null, out value))
          {
            e.Value = value;
            e.ParsingApplied = true;
            return;
          }
        }
        else if (Byte.TryParse(e.Value.ToString(), NumberStyles.Integer, null, out byte decimalValue))
        {
          e.Value = decimalValue;
          e.ParsingApplied = true;
        }
      }
    }

    //Requests
    private void _dgvPIDRequests_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      // Passes the column index list { 1 } to the shared handler, the same index as the Type
      // column handled in CellEndEdit.
      _dgvAllsEditingControlShowing(sender, e, new List<int>() { 1 });
    }

    #endregion //Private methods
  }
}
