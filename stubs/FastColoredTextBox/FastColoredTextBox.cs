// A small stand-in for the FastColoredTextBox control (namespace FastColoredTextBoxNS), which is not
// available from the package registry here. It is written from this program's callers
// (CTRL/DevelopmentPanel.cs, frmMain*.cs) and has only the members the program calls: a custom-drawn,
// fixed-pitch editor with styles, undo/redo, bookmarks, zoom and a small autocomplete list.
// Settings without a visible effect here are only stored.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS {

  /// <summary>
  /// Keeps the text as a list of lines, each with a matching array of per-character style bits
  /// whose bit positions index the registered styles, and draws it in OnPaint in fixed-width
  /// columns from those bits. Keys and typed characters become calls to Edit or Replace, which
  /// rewrite lines and bits together. Edits between BeginUpdate and the matching EndUpdate raise
  /// TextChanged, SelectionChanged and VisibleRangeChanged once, through RaiseEvents, with the
  /// changed lines merged, and SaveUndo records at most one snapshot for them. Undo and redo store
  /// the whole text with the selection, and restore by replacing only the span between the common
  /// prefix and suffix. Range objects hold places in one box and read text or set style bits
  /// through it, and the selection is one such Range. An AutocompleteMenu attaches itself to a box,
  /// sees its editor keys before the hotkeys, and is told after each typed character or Backspace.
  /// </summary>
  public enum Language { Custom }
  public enum WordWrapMode { WordWrapControlWidth }
  public enum HighlightingRangeType { ChangedRange }
  public enum BracketsHighlightStrategy { Strategy1 }

  // A position in the text: character index in the line and line index (both from 0).
  public struct Place {
    public int iChar;
    public int iLine;

    public Place(int iChar, int iLine) { this.iChar = iChar; this.iLine = iLine; }

    static int Compare(Place a, Place b) => a.iLine != b.iLine ? a.iLine.CompareTo(b.iLine) : a.iChar.CompareTo(b.iChar);
    public static bool operator <(Place a, Place b) => Compare(a, b) < 0;
    public static bool operator >(Place a, Place b) => Compare(a, b) > 0;
    public static bool operator <=(Place a, Place b) => Compare(a, b) <= 0;
    public static bool operator >=(Place a, Place b) => Compare(a, b) >= 0;
    public static bool operator ==(Place a, Place b) => Compare(a, b) == 0;
    public static bool operator !=(Place a, Place b) => Compare(a, b) != 0;
    public override bool Equals(object obj) => obj is Place && this == (Place)obj;
    public override int GetHashCode() => iLine * 7919 + iChar;
    public override string ToString() => "(" + iChar + "," + iLine + ")";
  }

  // Common base of the styles a range of text can carry.
  public abstract class Style { }

  // Colours the text (fore brush, optional background brush) and sets its font style.
  public class TextStyle : Style {
    internal readonly Brush ForeBrush, BackgroundBrush;
    internal readonly FontStyle FontStyle;

    public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle) {
      ForeBrush = foreBrush; BackgroundBrush = backgroundBrush; FontStyle = fontStyle;
    }
  }

  // Paints a background behind the text.
  public class MarkerStyle : Style {
    internal readonly Brush BackgroundBrush;

    public MarkerStyle(Brush backgroundBrush) { BackgroundBrush = backgroundBrush; }
  }

  public class TextChangedEventArgs : EventArgs {
    public TextChangedEventArgs(Range changedRange) { ChangedRange = changedRange; }
    public Range ChangedRange { get; }
  }

  // Keys the control handles itself, mapped to what they do.
  public class HotkeysMapping : Dictionary<Keys, Action> { }

  public class ServiceColors {
    public Color CollapseMarkerBackColor { get; set; }
    public Color CollapseMarkerBorderColor { get; set; }
    public Color CollapseMarkerForeColor { get; set; }
    public Color ExpandMarkerBackColor { get; set; }
    public Color ExpandMarkerBorderColor { get; set; }
    public Color ExpandMarkerForeColor { get; set; }
  }

  public class Bookmark {
    readonly string name;

    /// <summary>
    /// The tb argument is ignored here, while the library's Bookmark keeps it as its TB property.
    /// </summary>
    public Bookmark(FastColoredTextBox tb, string name, int lineIndex) { this.name = name; LineIndex = lineIndex; }

    // Follows its line when lines are inserted or removed above it.
    public int LineIndex { get; internal set; }
    public override string ToString() => name;
  }

  // The bookmarks of a text box; a line has at most one.
  public class Bookmarks : IEnumerable<Bookmark> {
    readonly FastColoredTextBox tb;
    internal readonly List<Bookmark> items = new List<Bookmark>();

    internal Bookmarks(FastColoredTextBox tb) { this.tb = tb; }

    public int Count => items.Count;

    public void Add(Bookmark bookmark) {
      if (!items.Any(b => b.LineIndex == bookmark.LineIndex)) items.Add(bookmark);
      tb.Invalidate();
    }

    public void Clear() { items.Clear(); tb.Invalidate(); }

    public bool Remove(int lineIndex) {
      int removed = items.RemoveAll(b => b.LineIndex == lineIndex);
      tb.Invalidate();
      return removed > 0;
    }

    public IEnumerator<Bookmark> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
  }

  // A range between two places. Start is the caret end of a selection and End its anchor: setting
  // Start collapses the range onto it, setting End extends it. FastColoredTextBox.Selection returns
  // a live range: changing it moves the selection of the text box.
  public class Range {
    readonly FastColoredTextBox tb;
    Place start, end;

    public Range(FastColoredTextBox tb, Place start, Place end) {
      this.tb = tb; this.start = tb.Clamp(start); this.end = tb.Clamp(end);
    }

    public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
      : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine)) { }

    public Place Start { get { return start; } set { start = end = tb.Clamp(value); Moved(); } }
    public Place End { get { return end; } set { end = tb.Clamp(value); Moved(); } }
    public string Text => tb.GetText(start, end, FastColoredTextBox.NewLine);
    public bool IsEmpty => start == end;
    public int FromLine => Math.Min(start.iLine, end.iLine);
    public int ToLine => Math.Max(start.iLine, end.iLine);

    public Range Clone() => new Range(tb, start, end);
    public void Normalize() { if (start > end) Inverse(); }
    public void Inverse() { Place t = start; start = end; end = t; Moved(); }
    internal void SetRaw(Place start, Place end) { this.start = start; this.end = end; }
    void Moved() { if (tb.Selection == this) tb.SelectionMoved(); }

    // The run of characters around Start (in its line) that each match the pattern.
    public Range GetFragment(string allowedCharsPattern) {
      Regex regex = FastColoredTextBox.GetRegex(allowedCharsPattern, RegexOptions.None);
      string s = tb.Lines[start.iLine];
      int from = start.iChar, to = start.iChar;
      while (from > 0 && regex.IsMatch(s[from - 1].ToString())) from--;
      while (to < s.Length && regex.IsMatch(s[to].ToString())) to++;
      return new Range(tb, new Place(from, start.iLine), new Place(to, start.iLine));
    }

    public IEnumerable<Range> GetRanges(string pattern) => GetRanges(pattern, RegexOptions.None);

    // All matches inside the range, found at once on the current text (lines joined with "\n").
    // A named group "range" takes the place of the whole match.
    public IEnumerable<Range> GetRanges(string pattern, RegexOptions options) {
      Place a = start < end ? start : end;
      string text = tb.GetText(start, end, "\n");
      var lineStarts = new List<int> { 0 };
      for (int i = 0; i < text.Length; i++) if (text[i] == '\n') lineStarts.Add(i + 1);
      Func<int, Place> at = offset => {
        int k = lineStarts.BinarySearch(offset);
        if (k < 0) k = ~k - 1;
        return new Place(k == 0 ? a.iChar + offset : offset - lineStarts[k], a.iLine + k);
      };
      var result = new List<Range>();
      foreach (Match m in FastColoredTextBox.GetRegex(pattern, options).Matches(text)) {
        Group g = m.Groups["range"].Success ? m.Groups["range"] : m;
        result.Add(new Range(tb, at(g.Index), at(g.Index + g.Length)));
      }
      return result;
    }

    public void SetStyle(Style style) => tb.ChangeStyle(this, tb.StyleBit(style, true), true);
    public void SetStyle(Style style, string regex) => SetStyle(style, regex, RegexOptions.None);

    // The style is registered even without a match, so the order of the calls decides which
    // text style is drawn.
    public void SetStyle(Style style, string regex, RegexOptions options) {
      tb.AddStyle(style);
      foreach (Range r in GetRanges(regex, options)) r.SetStyle(style);
    }

    public void ClearStyle(params Style[] styles) =>
      tb.ChangeStyle(this, styles.Aggregate(0, (bits, s) => bits | tb.StyleBit(s, false)), false);

    // There is no folding here, so there are no folding markers to clear.
    public void ClearFoldingMarkers() { }
  }

  // The text is a list of lines; each character has a bit mask of its styles. Every edit goes
  // through Replace, which moves the selection and the bookmarks with the text.
  public class FastColoredTextBox : UserControl {
    internal const string NewLine = "\r\n";
    static readonly Dictionary<string, Regex> regexCache = new Dictionary<string, Regex>();

    readonly List<string> lines = new List<string> { "" };
    readonly List<int[]> marks = new List<int[]> { new int[0] };
    readonly List<Style> styles = new List<Style>();
    readonly Range selection;
    readonly List<Snapshot> undo = new List<Snapshot>(), redo = new List<Snapshot>();
    readonly Timer delayTimer = new Timer();
    readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
    internal AutocompleteMenu autocomplete;
    int zoom = 100, updating, changedFrom = int.MaxValue, changedTo = -1, preferredCol = -1;
    int tabLength = 4, leftPadding, lineInterval, charHeight;
    float charWidth;
    bool showLineNumbers = true, textPending, selectionPending, visiblePending, undoSaved, typing, mouseSelecting;
    Place? typedTo;
    Padding paddings;

    class Snapshot { public string Text; public Place Start, End; }

    public FastColoredTextBox() {
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
        | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
      selection = new Range(this, new Place(0, 0), new Place(0, 0));
      Bookmarks = new Bookmarks(this);
      ServiceColors = new ServiceColors();
      // Each entry here is a delegate that HandleKey runs directly; the library's HotkeysMapping
      // maps keys to FCTBAction values instead.
      HotkeysMapping = new HotkeysMapping {
        { Keys.Control | Keys.Z, Undo }, { Keys.Control | Keys.Y, Redo }, { Keys.Control | Keys.R, Redo },
        { Keys.Control | Keys.A, SelectAll },
        { Keys.Insert, () => { IsReplaceMode = !IsReplaceMode; Invalidate(); } },
        { Keys.Control | Keys.Add, () => Zoom += 10 }, { Keys.Control | Keys.Subtract, () => Zoom -= 10 },
      };
      delayTimer.Tick += (s, e) => { delayTimer.Stop(); SelectionChangedDelayed?.Invoke(this, EventArgs.Empty); };
      BackColor = Color.White;
      Cursor = Cursors.IBeam;
      AutoScroll = TabStop = true;
      Font = new Font("Courier New", 9.75f);
      UpdateMetrics();
    }

    // Raised after every text change with the changed lines; hides Control.TextChanged.
    public new event EventHandler<TextChangedEventArgs> TextChanged;
    public event EventHandler SelectionChanged, SelectionChangedDelayed, VisibleRangeChanged, ZoomChanged;

    #region Settings
    public Language Language { get; set; }
    public bool ShowScrollBars { get; set; } = true;
    public bool CaretVisible { get; set; } = true;
    public bool CaretBlinking { get; set; }
    public bool WideCaret { get; set; }
    public bool ShowCaretWhenInactive { get; set; }
    public bool AutoIndent { get; set; } = true;
    public bool AutoIndentChars { get; set; }
    public string AutoIndentCharsPatterns { get; set; }
    public bool AutoIndentExistingLines { get; set; }
    public bool WordWrap { get; set; }
    public WordWrapMode WordWrapMode { get; set; }
    public bool WordWrapAutoIndent { get; set; }
    public int WordWrapIndent { get; set; }
    public string CommentPrefix { get; set; } = "//";
    public int DelayedEventsInterval { get; set; } = 100;
    public int DelayedTextChangedInterval { get; set; } = 100;
    public HighlightingRangeType HighlightingRangeType { get; set; }
    public char LeftBracket { get; set; }
    public char RightBracket { get; set; }
    public char LeftBracket2 { get; set; }
    public char RightBracket2 { get; set; }
    public Style BracketsStyle { get; set; }
    public Style BracketsStyle2 { get; set; }
    public BracketsHighlightStrategy BracketsHighlightStrategy { get; set; }
    public Color BookmarkColor { get; set; } = Color.PowderBlue;
    public Color CaretColor { get; set; } = Color.Black;
    public Color ChangedLineColor { get; set; }
    public Color CurrentLineColor { get; set; } = Color.Transparent;
    public Color DisabledColor { get; set; }
    public Color FoldingIndicatorColor { get; set; }
    public Color IndentBackColor { get; set; } = Color.WhiteSmoke;
    public Color LineNumberColor { get; set; } = Color.Teal;
    public Color PaddingBackColor { get; set; }
    public Color SelectionColor { get; set; } = Color.FromArgb(60, 0, 0, 255);
    public Color ServiceLinesColor { get; set; } = Color.Silver;
    public Color TextAreaBorderColor { get; set; }
    public ServiceColors ServiceColors { get; }
    public HotkeysMapping HotkeysMapping { get; }
    public Bookmarks Bookmarks { get; }
    public bool ShowLineNumbers { get { return showLineNumbers; } set { showLineNumbers = value; UpdateExtent(); } }
    public int TabLength { get { return tabLength; } set { tabLength = Math.Max(1, value); UpdateExtent(); } }
    public int LeftPadding { get { return leftPadding; } set { leftPadding = value; UpdateExtent(); } }
    public Padding Paddings { get { return paddings; } set { paddings = value; UpdateExtent(); } }
    public int LineInterval { get { return lineInterval; } set { lineInterval = value; UpdateMetrics(); } }
    // Overwrite mode: a typed character replaces the one after the caret.
    public bool IsReplaceMode { get; set; }
    public bool IsChanged { get; set; }
    public int CharHeight => charHeight;

    // In percent of Font's size.
    public int Zoom {
      get { return zoom; }
      set {
        value = Math.Max(10, Math.Min(1000, value));
        if (value == zoom) return;
        zoom = value;
        UpdateMetrics();
        ZoomChanged?.Invoke(this, EventArgs.Empty);
        VisibleRangeMoved();
      }
    }
    #endregion

    #region Text and edits
    public override string Text {
      get { return string.Join(NewLine, lines); }
      set {
        BeginUpdate();
        SaveUndo();
        Replace(new Place(0, 0), LastPlace, value ?? "");
        SetSelection(new Place(0, 0), new Place(0, 0));
        AutoScrollPosition = Point.Empty;
        EndUpdate();
      }
    }

    public int TextLength => lines.Sum(l => l.Length) + NewLine.Length * (lines.Count - 1);
    public int LinesCount => lines.Count;
    public IList<string> Lines => lines.AsReadOnly();
    public int GetLineLength(int iLine) => lines[iLine].Length;
    public Range Range => new Range(this, new Place(0, 0), LastPlace);
    Place LastPlace => new Place(lines[lines.Count - 1].Length, lines.Count - 1);

    internal Place Clamp(Place p) {
      int line = Math.Max(0, Math.Min(lines.Count - 1, p.iLine));
      return new Place(Math.Max(0, Math.Min(lines[line].Length, p.iChar)), line);
    }

    static void Order(ref Place a, ref Place b) { if (b < a) { Place t = a; a = b; b = t; } }

    internal string GetText(Place a, Place b, string newLine) {
      a = Clamp(a); b = Clamp(b); Order(ref a, ref b);
      if (a.iLine == b.iLine) return lines[a.iLine].Substring(a.iChar, b.iChar - a.iChar);
      var sb = new StringBuilder(lines[a.iLine].Substring(a.iChar));
      for (int i = a.iLine + 1; i < b.iLine; i++) sb.Append(newLine).Append(lines[i]);
      return sb.Append(newLine).Append(lines[b.iLine], 0, b.iChar).ToString();
    }

    // Position in Text, where a line break is NewLine.Length characters long.
    int PositionOf(Place p) {
      int pos = p.iChar;
      for (int i = 0; i < p.iLine; i++) pos += lines[i].Length + NewLine.Length;
      return pos;
    }

    Place PlaceAt(int pos, int newLineLength) {
      for (int i = 0; i < lines.Count; i++) {
        int len = lines[i].Length;
        if (pos <= len) return new Place(Math.Max(0, pos), i);
        pos -= len + newLineLength;
        if (pos < 0) return new Place(len, i);
      }
      return LastPlace;
    }

    // Replaces the text between a and b with text and returns the end of the new text.
    Place Replace(Place a, Place b, string text) {
      a = Clamp(a); b = Clamp(b); Order(ref a, ref b);
      string[] parts = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
      string head = lines[a.iLine].Substring(0, a.iChar), tail = lines[b.iLine].Substring(b.iChar);
      int[] headMarks = marks[a.iLine].Take(a.iChar).ToArray(), tailMarks = marks[b.iLine].Skip(b.iChar).ToArray();
      var newLines = new List<string>();
      var newMarks = new List<int[]>();
      for (int i = 0; i < parts.Length; i++) {
        string s = parts[i];
        IEnumerable<int> m = new int[s.Length];
        if (i == 0) { s = head + s; m = headMarks.Concat(m); }
        if (i == parts.Length - 1) { s += tail; m = m.Concat(tailMarks); }
        newLines.Add(s);
        newMarks.Add(m.ToArray());
      }
      lines.RemoveRange(a.iLine, b.iLine - a.iLine + 1);
      lines.InsertRange(a.iLine, newLines);
      marks.RemoveRange(a.iLine, b.iLine - a.iLine + 1);
      marks.InsertRange(a.iLine, newMarks);
      var e = new Place(parts.Length == 1 ? a.iChar + parts[0].Length : parts[parts.Length - 1].Length, a.iLine + parts.Length - 1);

      Place selStart = Map(selection.Start, a, b, e), selEnd = Map(selection.End, a, b, e);
      if (selStart != selection.Start || selEnd != selection.End) {
        selection.SetRaw(selStart, selEnd);
        selectionPending = true;
      }
      foreach (Bookmark bm in Bookmarks.items) {
        // A line that gets an insertion at its start moves down with its text.
        bool atLineStart = a == b && a.iChar == 0 && a.iLine == bm.LineIndex;
        bm.LineIndex = atLineStart ? e.iLine : Map(new Place(0, bm.LineIndex), a, b, e).iLine;
      }
      List<Bookmark> kept = Bookmarks.items.GroupBy(bm => bm.LineIndex).Select(g => g.First()).ToList();
      Bookmarks.items.Clear();
      Bookmarks.items.AddRange(kept);

      changedFrom = Math.Min(changedFrom, a.iLine);
      changedTo = Math.Max(changedTo, e.iLine);
      textPending = IsChanged = true;
      UpdateExtent();
      return e;
    }

    static Place Map(Place p, Place a, Place b, Place e) {
      if (p <= a) return p;
      if (p < b) return a;
      return p.iLine == b.iLine ? new Place(e.iChar + p.iChar - b.iChar, e.iLine) : new Place(p.iChar, p.iLine + e.iLine - b.iLine);
    }

    // One undoable edit that leaves the caret after the new text.
    void Edit(Place a, Place b, string text) {
      BeginUpdate();
      SaveUndo();
      Place e = Replace(a, b, text);
      SetSelection(e, e);
      EndUpdate();
    }

    // Defers the events until EndUpdate; the edits up to then form one undo step.
    public void BeginUpdate() { if (updating++ == 0) undoSaved = false; }
    public void EndUpdate() { if (updating > 0 && --updating == 0) RaiseEvents(); }

    void VisibleRangeMoved() { visiblePending = true; RaiseEvents(); }

    void RaiseEvents() {
      if (updating > 0) return;
      bool text = textPending, sel = selectionPending, visible = visiblePending || textPending;
      textPending = selectionPending = visiblePending = false;
      Invalidate();
      if (text) {
        int to = Math.Min(changedTo, lines.Count - 1), from = Math.Min(changedFrom, to);
        changedFrom = int.MaxValue;
        changedTo = -1;
        TextChanged?.Invoke(this, new TextChangedEventArgs(new Range(this, new Place(0, from), new Place(lines[to].Length, to))));
      }
      if (sel) {
        SelectionChanged?.Invoke(this, EventArgs.Empty);
        delayTimer.Stop();
        delayTimer.Interval = Math.Max(1, DelayedEventsInterval);
        delayTimer.Start();
      }
      if (visible) VisibleRangeChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    #region Selection
    public Range Selection { get { return selection; } set { SetSelection(value.Start, value.End); } }

    public int SelectionStart {
      get { return Math.Min(PositionOf(selection.Start), PositionOf(selection.End)); }
      set { Place p = PlaceAt(value, NewLine.Length); SetSelection(p, p); }
    }

    public int SelectionLength {
      get { return Math.Abs(PositionOf(selection.End) - PositionOf(selection.Start)); }
      set { int start = SelectionStart; SetSelection(PlaceAt(start, NewLine.Length), PlaceAt(start + Math.Max(0, value), NewLine.Length)); }
    }

    public string SelectedText { get { return selection.Text; } set { Edit(selection.Start, selection.End, value ?? ""); } }

    internal void SetSelection(Place caret, Place anchor) {
      selection.SetRaw(Clamp(caret), Clamp(anchor));
      SelectionMoved();
    }

    internal void SelectionMoved() {
      if (!typing) { typedTo = null; autocomplete?.Hide(); }
      preferredCol = -1;
      selectionPending = true;
      RaiseEvents();
    }

    public void SelectAll() => SetSelection(LastPlace, new Place(0, 0));
    public void ClearSelected() { if (!selection.IsEmpty) Edit(selection.Start, selection.End, ""); }

    // Scrolls so that the caret (Selection.Start) is visible.
    public void DoSelectionVisible() {
      if (ClientSize.Height <= 0) return;
      Point p = PlaceToPoint(selection.Start);
      int x = -AutoScrollPosition.X, y = -AutoScrollPosition.Y, nx = x, ny = y, w = ClientSize.Width;
      if (p.Y < 0) ny += p.Y - Paddings.Top;
      else if (p.Y + charHeight > ClientSize.Height) ny += p.Y + charHeight - ClientSize.Height + Paddings.Bottom;
      if (p.X < TextLeft) nx = Math.Max(0, nx + p.X - TextLeft - w / 4);
      else if (p.X + charWidth > w) nx += p.X + (int)charWidth - w + w / 4;
      if (nx == x && ny == y) return;
      AutoScrollPosition = new Point(nx, ny);
      VisibleRangeMoved();
    }

    public Range VisibleRange {
      get {
        if (ClientSize.Height <= 0) return Range;
        int top = -AutoScrollPosition.Y - Paddings.Top;
        int first = Math.Max(0, Math.Min(lines.Count - 1, top / charHeight));
        int last = Math.Max(0, Math.Min(lines.Count - 1, (top + ClientSize.Height) / charHeight));
        return new Range(this, new Place(0, first), new Place(lines[last].Length, last));
      }
    }
    #endregion

    #region Undo
    // Undo and redo keep snapshots of the text and the selection.
    void SaveUndo() {
      if (undoSaved) return;
      undoSaved = true;
      undo.Add(TakeSnapshot());
      if (undo.Count > 1000) undo.RemoveAt(0);
      redo.Clear();
    }

    Snapshot TakeSnapshot() => new Snapshot { Text = string.Join("\n", lines), Start = selection.Start, End = selection.End };

    public bool UndoEnabled => undo.Count > 0;
    public bool RedoEnabled => redo.Count > 0;
    public void ClearUndo() { undo.Clear(); redo.Clear(); typedTo = null; }
    public void Undo() => Restore(undo, redo);
    public void Redo() => Restore(redo, undo);

    // Goes back to the last snapshot of from. Only the part of the text that differs is replaced,
    // so styles and bookmarks elsewhere stay.
    void Restore(List<Snapshot> from, List<Snapshot> to) {
      if (from.Count == 0) return;
      Snapshot s = from[from.Count - 1];
      from.RemoveAt(from.Count - 1);
      to.Add(TakeSnapshot());
      BeginUpdate();
      string cur = string.Join("\n", lines);
      int max = Math.Min(cur.Length, s.Text.Length), p = 0, q = 0;
      while (p < max && cur[p] == s.Text[p]) p++;
      while (q < max - p && cur[cur.Length - 1 - q] == s.Text[s.Text.Length - 1 - q]) q++;
      Replace(PlaceAt(p, 1), PlaceAt(cur.Length - q, 1), s.Text.Substring(p, s.Text.Length - p - q));
      SetSelection(s.Start, s.End);
      typedTo = null;
      DoSelectionVisible();
      EndUpdate();
    }
    #endregion

    #region Line prefixes and bookmarks
    // Inserts prefix at the start of each line of the selection.
    public void InsertLinePrefix(string prefix) => EditLines(s => 0, s => 0, prefix);

    // Removes prefix after the indentation of each line of the selection that has it.
    public void RemoveLinePrefix(string prefix) => EditLines(s => s.Length - s.TrimStart().Length,
      s => string.CompareOrdinal(s, s.Length - s.TrimStart().Length, prefix, 0, prefix.Length) == 0 ? prefix.Length : -1, "");

    // Indent the lines of the selection by TabLength spaces, or take one level (a tab or up to
    // TabLength spaces) off them.
    public void IncreaseIndent() => InsertLinePrefix(new string(' ', TabLength));
    public void DecreaseIndent() => EditLines(s => 0, s => s.StartsWith("\t") ? 1 : Math.Min(TabLength, s.Length - s.TrimStart(' ').Length), "");

    // In each line of the selection, replaces count(line) characters from start(line) with text
    // (nothing if count is negative); one undo step.
    void EditLines(Func<string, int> start, Func<string, int> count, string text) {
      BeginUpdate();
      for (int i = selection.FromLine; i <= selection.ToLine; i++) {
        int from = start(lines[i]), n = count(lines[i]);
        if (n < 0 || n == 0 && text.Length == 0) continue;
        SaveUndo();
        Replace(new Place(from, i), new Place(from + n, i), text);
      }
      EndUpdate();
    }

    public bool GotoNextBookmark(int iLine) => GotoBookmark(iLine, 1);
    public bool GotoPrevBookmark(int iLine) => GotoBookmark(iLine, -1);

    // Moves the caret to the next bookmark in direction dir, wrapping around; false if it stays.
    bool GotoBookmark(int iLine, int dir) {
      List<int> found = Bookmarks.items.Select(b => b.LineIndex).OrderBy(l => l * dir).ToList();
      if (found.Count == 0) return false;
      int target = found.Where(l => (l - iLine) * dir > 0).DefaultIfEmpty(found[0]).First();
      if (target == iLine) return false;
      SetSelection(new Place(0, target), new Place(0, target));
      DoSelectionVisible();
      return true;
    }
    #endregion

    #region Styles
    internal static Regex GetRegex(string pattern, RegexOptions options) {
      string key = (int)options + "/" + pattern;
      Regex regex;
      if (!regexCache.TryGetValue(key, out regex)) {
        if (regexCache.Count > 200) regexCache.Clear();
        regexCache[key] = regex = new Regex(pattern, options);
      }
      return regex;
    }

    // Registers a style; a text box takes up to 32 styles.
    public void AddStyle(Style style) => StyleBit(style, true);

    internal int StyleBit(Style style, bool register) {
      int i = styles.IndexOf(style);
      if (i < 0 && register) {
        // This stub throws only past 32 styles, because the bits are an int; the library keeps
        // styles in a 16-bit mask and so takes at most 16.
        if (styles.Count == 32) throw new InvalidOperationException("A text box takes at most 32 styles.");
        styles.Add(style);
        i = styles.Count - 1;
      }
      return i < 0 ? 0 : 1 << i;
    }

    internal void ChangeStyle(Range r, int bits, bool set) {
      if (bits == 0) return;
      Place a = Clamp(r.Start), b = Clamp(r.End);
      Order(ref a, ref b);
      for (int i = a.iLine; i <= b.iLine; i++) {
        int[] m = marks[i];
        int to = i == b.iLine ? b.iChar : m.Length;
        for (int j = i == a.iLine ? a.iChar : 0; j < to; j++) m[j] = set ? m[j] | bits : m[j] & ~bits;
      }
      Invalidate();
    }
    #endregion

    #region Layout and painting
    int GutterWidth => 14 + (ShowLineNumbers ? (int)(lines.Count.ToString().Length * charWidth) + 4 : 0);
    int TextLeft => GutterWidth + LeftPadding + Paddings.Left;

    Font GetFont(FontStyle style) {
      style |= Font.Style;
      Font f;
      if (!fonts.TryGetValue(style, out f)) {
        try { f = new Font(Font.FontFamily, Font.Size * zoom / 100f, style, Font.Unit); }
        catch (ArgumentException) { f = new Font(Font.FontFamily, Font.Size * zoom / 100f, Font.Style, Font.Unit); }
        fonts[style] = f;
      }
      return f;
    }

    void UpdateMetrics() {
      foreach (Font f in fonts.Values) f.Dispose();
      fonts.Clear();
      Font font = GetFont(FontStyle.Regular);
      using (var bmp = new Bitmap(1, 1))
      using (Graphics g = Graphics.FromImage(bmp)) {
        charWidth = g.MeasureString(new string('M', 20), font, PointF.Empty, StringFormat.GenericTypographic).Width / 20;
      }
      charHeight = Math.Max(1, font.Height + LineInterval);
      UpdateExtent();
    }

    void UpdateExtent() {
      if (charHeight == 0) return;
      int cols = lines.Max(s => Column(s, s.Length));
      var size = new Size(TextLeft + (int)((cols + 2) * charWidth) + Paddings.Right, Paddings.Top + lines.Count * charHeight + Paddings.Bottom);
      if (AutoScrollMinSize != size) AutoScrollMinSize = size;
      Invalidate();
    }

    // Screen column of a character index; tabs reach the next multiple of TabLength.
    int Column(string s, int iChar) {
      int col = 0;
      for (int i = 0; i < iChar && i < s.Length; i++) col += s[i] == '\t' ? TabLength - col % TabLength : 1;
      return col;
    }

    int CharAtColumn(string s, int column) {
      int col = 0;
      for (int i = 0; i < s.Length; i++) {
        int w = s[i] == '\t' ? TabLength - col % TabLength : 1;
        if (column < col + (w + 1) / 2) return i;
        col += w;
      }
      return s.Length;
    }

    internal Point PlaceToPoint(Place p) => new Point(TextLeft + AutoScrollPosition.X + (int)(Column(lines[p.iLine], p.iChar) * charWidth),
      Paddings.Top + AutoScrollPosition.Y + p.iLine * charHeight);

    Place PointToPlace(Point pt) {
      int line = Math.Max(0, Math.Min(lines.Count - 1, (pt.Y - AutoScrollPosition.Y - Paddings.Top) / charHeight));
      int col = (int)Math.Round((pt.X - AutoScrollPosition.X - TextLeft) / charWidth);
      return new Place(CharAtColumn(lines[line], Math.Max(0, col)), line);
    }

    protected override void OnPaint(PaintEventArgs e) {
      Graphics g = e.Graphics;
      StringFormat format = StringFormat.GenericTypographic;
      int top = Paddings.Top + AutoScrollPosition.Y, left = TextLeft + AutoScrollPosition.X, gutter = GutterWidth;
      int first = Math.Max(0, (e.ClipRectangle.Top - top) / charHeight);
      int last = Math.Min(lines.Count - 1, (e.ClipRectangle.Bottom - top) / charHeight);
      Place selFrom = selection.Start, selTo = selection.End;
      Order(ref selFrom, ref selTo);
      using (var fore = new SolidBrush(ForeColor))
      using (var selBrush = new SolidBrush(SelectionColor)) {
        for (int i = first; i <= last; i++) {
          int y = top + i * charHeight, col = 0;
          string s = lines[i];
          int[] m = marks[i];
          if (i == selection.Start.iLine && CurrentLineColor.A > 0) {
            using (var pen = new Pen(CurrentLineColor)) g.DrawRectangle(pen, gutter, y, ClientSize.Width - gutter - 1, charHeight - 1);
          }
          // Runs of characters with the same styles; the first registered text style wins.
          for (int j = 0; j < s.Length;) {
            if (s[j] == '\t') { col += TabLength - col % TabLength; j++; continue; }
            int k = j;
            while (k < s.Length && s[k] != '\t' && m[k] == m[j]) k++;
            TextStyle text = null;
            Brush back = null;
            for (int b = 0; b < styles.Count; b++) {
              if ((m[j] & (1 << b)) == 0) continue;
              var ts = styles[b] as TextStyle;
              if (ts == null) back = ((MarkerStyle)styles[b]).BackgroundBrush ?? back;
              else if (text == null) text = ts;
            }
            float x = left + col * charWidth, w = (k - j) * charWidth;
            if (text != null && text.BackgroundBrush != null) g.FillRectangle(text.BackgroundBrush, x, y, w, charHeight);
            if (back != null) g.FillRectangle(back, x, y, w, charHeight);
            g.DrawString(s.Substring(j, k - j), GetFont(text == null ? FontStyle.Regular : text.FontStyle),
              text != null && text.ForeBrush != null ? text.ForeBrush : fore, x, y, format);
            col += k - j;
            j = k;
          }
          if (i >= selFrom.iLine && i <= selTo.iLine && selFrom != selTo) {
            int c0 = i == selFrom.iLine ? Column(s, selFrom.iChar) : 0, c1 = i == selTo.iLine ? Column(s, selTo.iChar) : col + 1;
            g.FillRectangle(selBrush, left + c0 * charWidth, y, (c1 - c0) * charWidth, charHeight);
          }
        }
        if (CaretVisible && (Focused || ShowCaretWhenInactive)) {
          Point p = PlaceToPoint(selection.Start);
          using (var caret = new SolidBrush(CaretColor)) g.FillRectangle(caret, p.X, p.Y, WideCaret || IsReplaceMode ? charWidth : 2, charHeight);
        }
        using (var back = new SolidBrush(IndentBackColor)) g.FillRectangle(back, 0, 0, gutter, ClientSize.Height);
        using (var pen = new Pen(ServiceLinesColor)) g.DrawLine(pen, gutter - 1, 0, gutter - 1, ClientSize.Height);
        using (var mark = new SolidBrush(BookmarkColor)) {
          foreach (Bookmark b in Bookmarks.items) g.FillEllipse(mark, 3, top + b.LineIndex * charHeight + (charHeight - 8) / 2, 8, 8);
        }
        using (var number = new SolidBrush(LineNumberColor)) {
          for (int i = first; i <= last && ShowLineNumbers; i++) {
            string n = (i + 1).ToString();
            g.DrawString(n, GetFont(FontStyle.Regular), number, gutter - 3 - n.Length * charWidth, top + i * charHeight, format);
          }
        }
      }
      base.OnPaint(e);
    }

    protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdateMetrics(); }
    protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); VisibleRangeMoved(); }
    protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); VisibleRangeMoved(); }
    protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
    protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    protected override void OnLeave(EventArgs e) { base.OnLeave(e); autocomplete?.Hide(); }

    protected override void OnMouseWheel(MouseEventArgs e) {
      int old = -AutoScrollPosition.Y;
      AutoScrollPosition = new Point(-AutoScrollPosition.X, Math.Max(0, old - Math.Sign(e.Delta) * 3 * charHeight));
      int now = -AutoScrollPosition.Y;
      if (now != old) OnScroll(new ScrollEventArgs(now > old ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement, old, now, ScrollOrientation.VerticalScroll));
    }

    protected override void OnHandleCreated(EventArgs e) {
      base.OnHandleCreated(e);
      // Listeners are often attached after loading: tell them once the message loop runs.
      BeginInvoke((Action)(() => { if (!IsDisposed) VisibleRangeMoved(); }));
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        delayTimer.Dispose();
        foreach (Font f in fonts.Values) f.Dispose();
        fonts.Clear();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Mouse and keyboard
    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      Focus();
      if (e.Button != MouseButtons.Left) return;
      Place p = PointToPlace(e.Location);
      SetSelection(p, (ModifierKeys & Keys.Shift) != 0 ? selection.End : p);
      mouseSelecting = true;
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      if (!mouseSelecting || e.Button != MouseButtons.Left) return;
      SetSelection(PointToPlace(e.Location), selection.End);
      DoSelectionVisible();
    }

    protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); mouseSelecting = false; }

    protected override void OnMouseDoubleClick(MouseEventArgs e) {
      base.OnMouseDoubleClick(e);
      Range word = selection.Clone().GetFragment(@"\w");
      SetSelection(word.End, word.Start);
    }

    // The form and its menu shortcuts come first, then the keys of the editor.
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => base.ProcessCmdKey(ref msg, keyData) || HandleKey(keyData);
    // Typed characters are text, not menu mnemonics.
    protected override bool IsInputChar(char charCode) => true;

    bool HandleKey(Keys keyData) {
      Action action;
      if (autocomplete != null && autocomplete.ProcessKey(keyData)) return true;
      if (HotkeysMapping.TryGetValue(keyData, out action)) { action(); return true; }
      Keys key = keyData & Keys.KeyCode;
      bool shift = (keyData & Keys.Shift) != 0, ctrl = (keyData & Keys.Control) != 0;
      if ((keyData & Keys.Alt) != 0) return false;
      if (key >= Keys.PageUp && key <= Keys.Down) { MoveCaret(key, shift, ctrl); return true; }
      if (ctrl) return false;
      Place c = selection.Start;
      string s = lines[c.iLine];
      switch (key) {
        case Keys.Back:
          if (!selection.IsEmpty) ClearSelected();
          else if (c.iChar > 0 || c.iLine > 0) Edit(c.iChar > 0 ? new Place(c.iChar - 1, c.iLine) : new Place(lines[c.iLine - 1].Length, c.iLine - 1), c, "");
          autocomplete?.OnTyped(false);
          break;
        case Keys.Delete:
          if (!selection.IsEmpty) ClearSelected();
          else if (c != LastPlace) Edit(c, c.iChar < s.Length ? new Place(c.iChar + 1, c.iLine) : new Place(0, c.iLine + 1), "");
          break;
        case Keys.Return:
          int indent = 0;
          while (AutoIndent && indent < s.Length && indent < c.iChar && char.IsWhiteSpace(s[indent])) indent++;
          Edit(selection.Start, selection.End, "\n" + s.Substring(0, indent));
          break;
        case Keys.Tab:
          if (shift) DecreaseIndent();
          else if (selection.FromLine != selection.ToLine) IncreaseIndent();
          else Edit(selection.Start, selection.End, new string(' ', TabLength - Column(s, c.iChar) % TabLength));
          break;
        default:
          return false;
      }
      DoSelectionVisible();
      return true;
    }

    // Up/Down/PageUp/PageDown keep the column of the first vertical move.
    void MoveCaret(Keys key, bool shift, bool ctrl) {
      Place c = selection.Start, from = selection.Start, to = selection.End;
      Order(ref from, ref to);
      string s = lines[c.iLine];
      int column = preferredCol < 0 ? Column(s, c.iChar) : preferredCol, page = Math.Max(1, ClientSize.Height / charHeight - 1);
      int indent = s.Length - s.TrimStart().Length, line = c.iLine;
      bool collapse = !shift && from != to;
      if (key == Keys.Left && collapse) c = from;
      else if (key == Keys.Left) c = c.iChar > 0 ? new Place(c.iChar - 1, line) : line > 0 ? new Place(lines[line - 1].Length, line - 1) : c;
      else if (key == Keys.Right && collapse) c = to;
      else if (key == Keys.Right) c = c.iChar < s.Length ? new Place(c.iChar + 1, line) : line < lines.Count - 1 ? new Place(0, line + 1) : c;
      else if (key == Keys.Home) c = ctrl ? new Place(0, 0) : new Place(c.iChar == indent ? 0 : indent, line);
      else if (key == Keys.End) c = ctrl ? LastPlace : new Place(s.Length, line);
      else {
        line += key == Keys.Up ? -1 : key == Keys.Down ? 1 : key == Keys.PageUp ? -page : page;
        line = Math.Max(0, Math.Min(lines.Count - 1, line));
        c = new Place(CharAtColumn(lines[line], column), line);
      }
      SetSelection(c, shift ? selection.End : c);
      if (key == Keys.Up || key == Keys.Down || key == Keys.PageUp || key == Keys.PageDown) preferredCol = column;
      DoSelectionVisible();
    }

    protected override void OnKeyPress(KeyPressEventArgs e) {
      base.OnKeyPress(e);
      if (e.Handled || e.KeyChar < ' ' || e.KeyChar == (char)127) return;
      e.Handled = true;
      BeginUpdate();
      // Typing on at the caret continues the same undo step.
      if (!(typedTo.HasValue && typedTo.Value == selection.Start && selection.IsEmpty)) SaveUndo();
      Place a = selection.Start, b = selection.End;
      if (IsReplaceMode && a == b && a.iChar < lines[a.iLine].Length) b = new Place(a.iChar + 1, a.iLine);
      typing = true;
      Place end = Replace(a, b, e.KeyChar.ToString());
      SetSelection(end, end);
      typing = false;
      typedTo = end;
      DoSelectionVisible();
      EndUpdate();
      autocomplete?.OnTyped(true);
    }
    #endregion
  }

  #region Autocomplete
  // An entry of the autocomplete list; it matches the fragments it starts with.
  public class AutocompleteItem {
    internal readonly string text;

    public AutocompleteItem(string text) { this.text = text ?? ""; }
    public override string ToString() => text;
  }

  // The list shown by an AutocompleteMenu.
  public class AutocompleteList : ListBox {
    internal readonly List<AutocompleteItem> all = new List<AutocompleteItem>();

    public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items) { all.Clear(); all.AddRange(items); }
  }

  // After typing, lists the items that start with the fragment before the caret (characters that
  // match SearchPattern). Up/Down choose, Enter (and Tab with AllowTabKey) insert, Escape closes.
  public class AutocompleteMenu {
    readonly FastColoredTextBox tb;
    readonly Timer timer = new Timer { Interval = 500 };

    /// <summary>
    /// The library's AutocompleteMenu is a ToolStripDropDown shown as a popup; here it is a plain
    /// object whose list is added as a child control of the text box, so the list is clipped to the
    /// box's client area.
    /// </summary>
    public AutocompleteMenu(FastColoredTextBox tb) {
      this.tb = tb;
      tb.autocomplete = this;
      Items = new AutocompleteList { Visible = false, TabStop = false, IntegralHeight = false };
      Items.MouseDoubleClick += (s, e) => Commit();
      tb.Controls.Add(Items);
      timer.Tick += (s, e) => { timer.Stop(); ShowMatches(); };
      tb.Disposed += (s, e) => timer.Dispose();
    }

    public AutocompleteList Items { get; }
    public string SearchPattern { get; set; } = @"[\w\.]";
    public bool AllowTabKey { get; set; }
    public int MinFragmentLength { get; set; } = 2;
    public int AppearInterval { get { return timer.Interval; } set { timer.Interval = Math.Max(1, value); } }

    internal void OnTyped(bool start) {
      if (Items.Visible) ShowMatches();
      else if (start) { timer.Stop(); timer.Start(); }
    }

    internal void Hide() { timer.Stop(); Items.Visible = false; }

    // The part before the caret of the fragment under it.
    Range Fragment() => new Range(tb, tb.Selection.Clone().GetFragment(SearchPattern).Start, tb.Selection.Start);

    void ShowMatches() {
      string fragment = tb.Selection.IsEmpty ? Fragment().Text : "";
      AutocompleteItem[] found = fragment.Length < Math.Max(1, MinFragmentLength) ? new AutocompleteItem[0]
        : Items.all.Where(i => i.text.Length > fragment.Length && i.text.StartsWith(fragment, StringComparison.OrdinalIgnoreCase)).ToArray();
      if (found.Length == 0) { Hide(); return; }
      Items.BeginUpdate();
      Items.Items.Clear();
      Items.Items.AddRange(found);
      Items.EndUpdate();
      Items.SelectedIndex = 0;
      Items.Font = tb.Font;
      Point p = tb.PlaceToPoint(tb.Selection.Start);
      int width = Math.Min(tb.ClientSize.Width, Math.Max(120, found.Max(i => TextRenderer.MeasureText(i.text, Items.Font).Width) + 30));
      int height = Math.Min(8, found.Length) * Items.ItemHeight + 4;
      int y = p.Y + tb.CharHeight + height <= tb.ClientSize.Height ? p.Y + tb.CharHeight : Math.Max(0, p.Y - height);
      Items.Bounds = new Rectangle(Math.Max(0, Math.Min(p.X, tb.ClientSize.Width - width)), y, width, height);
      Items.Visible = true;
      Items.BringToFront();
    }

    internal bool ProcessKey(Keys key) {
      if (!Items.Visible) return false;
      int step;
      switch (key) {
        case Keys.Escape: Hide(); return true;
        case Keys.Return: Commit(); return true;
        case Keys.Tab: if (AllowTabKey) Commit(); return AllowTabKey;
        case Keys.Up: step = -1; break;
        case Keys.Down: step = 1; break;
        case Keys.PageUp: step = -8; break;
        case Keys.PageDown: step = 8; break;
        default: return false;
      }
      Items.SelectedIndex = Math.Max(0, Math.Min(Items.Items.Count - 1, Items.SelectedIndex + step));
      return true;
    }

    void Commit() {
      var item = Items.SelectedItem as AutocompleteItem;
      Hide();
      if (item == null) return;
      tb.Selection = Fragment();
      tb.SelectedText = item.text;
      tb.DoSelectionVisible();
      tb.Focus();
    }
  }
  #endregion
}
