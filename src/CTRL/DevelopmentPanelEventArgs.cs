using System;

namespace BriveRa.CTRL
{
  /// <summary>
  /// True when the editor is in overwrite mode.
  /// </summary>
  public class InsertOrOverwriteModeChangedEventArgs : EventArgs
  {
    public bool IsOverwriteMode { get; }

    public InsertOrOverwriteModeChangedEventArgs(bool isOverwriteMode)
    {
      IsOverwriteMode = isOverwriteMode;
    }
  }

  /// <summary>
  /// Zoom in percent.
  /// </summary>
  public class ZoomChangedEventArgs : EventArgs
  {
    public int Zoom { get; }

    public ZoomChangedEventArgs(int zoom)
    {
      Zoom = zoom;
    }
  }

  /// <summary>
  /// Lines and characters of the selection.
  /// </summary>
  public class SelectionChangedEventArgs : EventArgs
  {
    public int Lines { get; }
    public int Chars { get; }

    public SelectionChangedEventArgs(int lines, int chars)
    {
      Lines = lines;
      Chars = chars;
    }
  }

  /// <summary>
  /// Caret line and column, both counted from 1.
  /// </summary>
  public class CursorPositionChangedEventArgs : EventArgs
  {
    public int Line { get; }
    public int Column { get; }

    public CursorPositionChangedEventArgs(int line, int column)
    {
      Line = line;
      Column = column;
    }
  }
}
