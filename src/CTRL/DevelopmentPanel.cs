using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using BriveRa.DEV;
using BriveRa.DIALOG;

namespace BriveRa.CTRL {

  #region Development Panel
  public partial class DevelopmentPanel : UserControl {

    /// <summary>
    /// Index position inside the Tabpage of development panel from designer
    /// view.<br />
    ///
    /// <pre>
    ///   |tabpage...
    ///   +-----------------+
    ///   | development     |
    ///   +-----------------+
    ///   | warnings        |
    ///   +-----------------+
    ///   | output          |
    ///   +-----------------+
    ///   | context help    |
    ///   +-----------------+
    /// </pre>
    /// </summary>
    public const Int32 INDEX_OF_DEVELOPMENTPANEL_CONTROL = 0;

    /// <summary>
    /// Tabs are four columns wide in the text area.
    /// </summary>
    private const Int32 _TAB_LENGTH = 4;

    #region Color palette
    // Sintax highlighting in ScriptDevArea
    private static readonly Color _COLOR_CARET_FOR_INSERT                 = Color.Black;
    /// <summary>
    /// Alpha 66 of 255 makes the overwrite caret translucent over the text.
    /// </summary>
    private static readonly Color _COLOR_CARET_FOR_OVERWRITE              = Color.FromArgb(66, Color.Red);
    private static readonly Color _COLOR_ROUNS_BRAKETS_HIGHLIGHT          = Color.FromArgb(66, Color.Green);
    private static readonly Color _COLOR_SQUARE_BRAKETS_HIGHLIGHT         = Color.FromArgb(66, Color.Blue);
    private static readonly Color _COLOR_SINTAX_DEFAULT                   = Color.Black;
    private static readonly Color _COLOR_SINTAX_LABEL_FORE                = Color.DarkOrange;
    private static readonly Color _COLOR_SINTAX_COMMENT_FORE              = Color.DarkSeaGreen;
    private static readonly Color _COLOR_SINTAX_NUMBER_FORE               = Color.OrangeRed;
    private static readonly Color _COLOR_SINTAX_STRING_FORE               = Color.FromArgb(255, 104, 104, 104);
    private static readonly Color _COLOR_SINTAX_OPERATOR                  = Color.DarkBlue;
    private static readonly Color _COLOR_SINTAX_LUA_KEYWODS               = Color.FromArgb(255,   0,  64, 255);
    private static readonly Color _COLOR_SINTAX_LUA_BASIC                 = Color.FromArgb(255,   0, 128, 192);
    private static readonly Color _COLOR_SINTAX_LUA_STR_TAB_MAT           = Color.FromArgb(255,   0, 128, 192);
    private static readonly Color _COLOR_SINTAX_LUA_IO_OS                 = Color.FromArgb(255,   0, 128, 192);
    private static readonly Color _COLOR_SINTAX_LUA_METAMETHODS           = Color.FromArgb(255,   0, 192, 255);
    private static readonly Color _COLOR_SINTAX_LUA_ELROLIN             = Color.FromArgb(255,   0,   0, 200);
    #endregion

    #region TextStyles
    private readonly TextStyle TextStyle_String        = new TextStyle(new SolidBrush(_COLOR_SINTAX_STRING_FORE), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_Number        = new TextStyle(new SolidBrush(_COLOR_SINTAX_NUMBER_FORE), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_Bracket       = new TextStyle(new SolidBrush(_COLOR_SINTAX_OPERATOR), null, FontStyle.Bold);

    private readonly TextStyle TextStyle_LuaKeywords   = new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_KEYWODS), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaBasic      = new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_BASIC), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaStrTabMath = new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_STR_TAB_MAT), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaIoOsPackage= new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_IO_OS), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaMetaMethods= new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_METAMETHODS), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaElroLin  = new TextStyle(new SolidBrush(_COLOR_SINTAX_LUA_ELROLIN), null, FontStyle.Bold);
    private readonly TextStyle TextStyle_LuaLabel      = new TextStyle(new SolidBrush(_COLOR_SINTAX_LABEL_FORE), null, FontStyle.Bold | FontStyle.Underline);
    private readonly TextStyle TextStyle_LuaComment    = new TextStyle(new SolidBrush(_COLOR_SINTAX_COMMENT_FORE), null, FontStyle.Italic);
    private readonly TextStyle TextStyle_LuaUserToken  = new TextStyle(new SolidBrush(_COLOR_SINTAX_DEFAULT), null, FontStyle.Bold);
    #endregion

    #region Markerstyles
    private readonly MarkerStyle SameWordsStyle        = new MarkerStyle(new SolidBrush(Color.FromArgb(50, Color.Gray)));
    private readonly MarkerStyle RoundBracketsStyle    = new MarkerStyle(new SolidBrush(Color.FromArgb(50, Color.Green)));
    private readonly MarkerStyle SquareBracketsStyle   = new MarkerStyle(new SolidBrush(Color.FromArgb(50, Color.Blue)));
    #endregion

    #region Lua Words

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in LUA scripts.<br />
    /// Color: Blue, Bold
    /// </summary>
    /// <remarks>
    /// http://lua-users.org/wiki/ModulesTutorial
    /// </remarks>
    private List<string> _WORDS_LIST_LUA_KEYWORDS = new List<string>() { "and", "break", "do", "else", "elseif", "end",
      "false", "for", "function", "goto", "if", "in", "local", "nil", "not", "or", "repeat", "return", "then",
      "true", "until", "while" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in LUA basic functions.<br />
    /// Color: Blue, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_BASIC_FUNCTIONS = new List<string>() { "assert", "collectgarbage", "dofile", "error", "getmetatable",
      "ipairs", "load", "loadfile", "next", "pairs", "pcall", "print", "rawequal",
      "rawget", "rawlen", "rawset", "require", "select", "setmetatable", "tonumber", "tostring", "type", "warn", "xpcall" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in
    /// LUA string, table and math functions.<br />
    /// Color: Blue, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_STR_TAB_MATH_FUNCTIONS = new List<string>() { "§string",
      "string.byte", "string.char", "string.dump", "string.find", "string.format", "string.gmatch", "string.gsub",
      "string.len", "string.lower", "string.match", "string.pack", "string.packsize", "string.rep", "string.reverse",
      "string.sub", "string.unpack", "string.upper", ":byte", ":find", ":gmatch", ":gsub", ":len", ":lower", ":match",
      ":rep", ":reverse", ":sub", ":upper", "byte", "find", "gmatch", "gsub", "len", "lower", "match", "rep", "reverse",
      "sub", "upper", "§table", "table.concat", "table.insert", "table.move", "table.pack", "table.remove", "table.sort", "table.unpack", "§math",
      "math.abs", "math.acos", "math.asin", "math.atan", "math.ceil", "math.cos", "math.deg", "math.exp",
      "math.floor", "math.fmod", "math.huge", "math.log", "math.max", "math.maxinteger", "math.min", "math.mininteger",
      "math.modf", "math.pi", "math.rad", "math.random", "math.randomseed", "math.sin", "math.sqrt", "math.tan",
      "math.tointeger", "math.type", "math.ult" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in
    /// LUA io, operating system and package functions.<br />
    /// Color: Blue, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_IO_OS_PACKAGE_FUNCTIONS = new List<string>() { "§io",
      "io.close", "io.flush", "io.input", "io.lines", "io.open", "io.output", "io.popen", "io.read", "io.stderr",
      "io.stdin", "io.stdout", "io.tmpfile", "io.type", "io.write", ":close", ":flush", ":lines", ":read",
      ":seek", ":setvbuf", ":write", "close", "flush", "lines", "read", "seek", "setvbuf", "write", "§os",
      "os.clock", "os.date", "os.difftime", "os.exit", "os.time", "os.tmpname", "§package", "package.config",
      "package.cpath", "package.loaded", "package.loadlib", "package.path", "package.preload", "package.searchers",
      "package.searchpath" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in LUA metamethods.<br />
    /// Color: Blue, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_METAMETHODS = new List<string>() { "__add", "__band", "__bnot", "__bor", "__bxor",
      "__call", "__close", "__concat", "__div", "__eq", "__gc", "__idiv", "__index", "__le", "__len", "__lt",
      "__metatable", "__mod", "__mode", "__mul", "__name", "__newindex", "__pairs", "__pow", "__shl", "__shr",
      "__sub", "__tostring", "__unm" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting in
    /// BriveRa, CAN, J1939, PID, DiagUDS and Visualization functions.<br />
    /// Color: Blue, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_ELROLIN_FUNCTIONS = new List<string>() { "§can",
      "can.disableFilters", "can.enableFilters", "can.getCurrentBaudrate", "can.getStatus", "can.init", "can.readFilters",
      "can.recv", "can.resetFilters", "can.send", "can.setFilters", "can.startLog", "can.stopLog", "can.uninit", "§j1939",
      "j1939.calculatePGN", "j1939.profileBus", "j1939.requestPGN", "j1939.scanConnectedDevices", "j1939.sendMessage",
      "j1939.setAddressAndName", "j1939.testAddress", "§pid", "pid.pidBegin", "pid.pidDiv", "pid.pidAdd", "pid.pidMul",
      "pid.pidSetDelay", "pid.pidSub", "pid.request", "§uds", "uds.xmit", "§ui", "ui.beep", "ui.clear", "ui.getVersion", "ui.inputValue",
      "ui.pause", "ui.messageBox", "ui.setLedGreen", "ui.setLedOrange", "ui.setLedRed", "ui.sleep", "ui.startSound", "ui.stopSound" };

    /// <summary>
    /// List holding the Strings for specific sintax highlighting of user tokens.<br />
    /// Color: Black, Bold
    /// </summary>
    private List<string> _WORDS_LIST_LUA_USER_TOKEN = new List<string>() { };

    /// <summary>
    /// List holding the Strings for completion during editing of LUA scripts.
    /// </summary>
    private List<string> _WORDS_LIST_LUA_ALL = null;

    // String versions of words lists
    private string _WORDS_STRING_LUA_KEYWORDS               = null;
    private string _WORDS_STRING_LUA_BASIC_FUNCTIONS        = null;
    private string _WORDS_STRING_LUA_STR_TAB_MATH_FUNCTIONS = null;
    private string _WORDS_STRING_LUA_IO_OS_PACKAGE_FUNCTIONS= null;
    private string _WORDS_STRING_LUA_METAMETHODS            = null;
    private string _WORDS_STRING_LUA_ELROLIN_FUNCTIONS    = null;
    private string _WORDS_STRING_LUA_USER_TOKEN             = null;
    #endregion

    #region AutocompleteMenu
    /// <summary>
    /// Marks a namespace entry such as "§can" in the word lists. It is removed for completion.
    /// </summary>
    private const string _CLASS_WORD_MARKER = "§";

    /// <summary>
    /// Filled once in _setPanel from the combined, sorted word list.
    /// </summary>
    private List<AutocompleteItem> _AUTOCOMPLETE_ITEMS = new List<AutocompleteItem>();
    #endregion

    #region Private members
    private string _fullFileName;
    private DEV_Development _development;

    private CustomFastColoredTextBox _textArea;
    private AutocompleteMenu _popUpMenu;

    // find all marker
    private string _FindAllText = null;
    private RegexOptions _FindAllRegExOptions = RegexOptions.None;
    /// <summary>
    /// -1 means no find-all is active. Otherwise this holds the last match count.
    /// </summary>
    private Int64 _FindAllCount = -1;

    private IContainer components = null;
    #endregion

    #region Private methods

    #region Highlight
    /// <summary>
    /// Colorize styles in _textArea.
    /// </summary>
    /// <param name="e"></param>
    private void _LuaSyntaxHighlight(TextChangedEventArgs e) {
      // Bracket settings are set again on every highlighting pass: round brackets use the first
      // bracket style and square brackets the second.
      _textArea.LeftBracket = '(';
      _textArea.RightBracket = ')';
      _textArea.BracketsStyle = RoundBracketsStyle;
      _textArea.LeftBracket2 = '[';
      _textArea.RightBracket2 = ']';
      _textArea.BracketsStyle2 = SquareBracketsStyle;
      _textArea.BracketsHighlightStrategy = BracketsHighlightStrategy.Strategy1;

      // Every style is cleared from the changed range before it is re-applied, so text that no
      // longer matches a pattern loses its old colour.
      e.ChangedRange.ClearStyle(
        TextStyle_String, TextStyle_Number, TextStyle_Bracket,
        TextStyle_LuaKeywords, TextStyle_LuaBasic, TextStyle_LuaStrTabMath, TextStyle_LuaIoOsPackage, TextStyle_LuaMetaMethods, TextStyle_LuaElroLin,
        TextStyle_LuaLabel, TextStyle_LuaComment, TextStyle_LuaUserToken
      );

      // The negative lookahead keeps "--[[" from being styled as a line comment. Any other "--"
      // styles the rest of its line.
      e.ChangedRange.SetStyle(TextStyle_LuaComment, @"(?m)--(?!\[\[)[^\r\n]*");

      // The closing quote must not follow a backslash, so "a\"b" is styled as one string rather
      // than ending at the escaped quote. Empty "" and '' are handled by their own alternatives.
      e.ChangedRange.SetStyle(TextStyle_String, @"""""|@""""|''|@"".*?""|(?<!@)(?<range>"".*?[^\\]"")|'.*?[^\\]'");
      // Matches decimal numbers with optional fraction, exponent and suffix, such as "12",
      // "1.5e-3" or "2f", as well as hex literals such as "0x1F".
      e.ChangedRange.SetStyle(TextStyle_Number, @"\b\d+[\.]?\d*([eE]\-?\d+)?[lLdDfF]?\b|\b0x[a-fA-F\d]+\b");
      e.ChangedRange.SetStyle(TextStyle_Bracket, @"[#\(\)\[\]{}]", RegexOptions.Multiline);

      // (?-i) keeps keyword matching case-sensitive, so "End" or "NIL" are not coloured as
      // keywords.
      e.ChangedRange.SetStyle(TextStyle_LuaKeywords, @"(?-i)\b(" + _WORDS_STRING_LUA_KEYWORDS + @")\b", RegexOptions.Singleline);
      e.ChangedRange.SetStyle(TextStyle_LuaBasic, @"\b(" + _WORDS_STRING_LUA_BASIC_FUNCTIONS + @")\b", RegexOptions.Singleline);
      // The word lists are joined without escaping, so each entry acts as a regex fragment inside
      // the alternation. An entry containing regex metacharacters changes what the pattern
      // matches.
      e.ChangedRange.SetStyle(TextStyle_LuaStrTabMath, @"\b(" + _WORDS_STRING_LUA_STR_TAB_MATH_FUNCTIONS + @")\b", RegexOptions.Singleline);
      e.ChangedRange.SetStyle(TextStyle_LuaIoOsPackage, @"\b(" + _WORDS_STRING_LUA_IO_OS_PACKAGE_FUNCTIONS + @")\b", RegexOptions.Singleline);
      e.ChangedRange.SetStyle(TextStyle_LuaMetaMethods, @"\b(" + _WORDS_STRING_LUA_METAMETHODS + @")\b", RegexOptions.Singleline);
      e.ChangedRange.SetStyle(TextStyle_LuaElroLin, @"\b(" + _WORDS_STRING_LUA_ELROLIN_FUNCTIONS + @")\b", RegexOptions.Singleline);

      // Lua goto labels such as "::retry::" are styled, with optional spaces inside the colons.
      e.ChangedRange.SetStyle(TextStyle_LuaLabel, @"::\s*([A-Za-z_][A-Za-z0-9_]*)\s*::", RegexOptions.Singleline);

      e.ChangedRange.SetStyle(TextStyle_LuaUserToken, @"\b(" + _WORDS_STRING_LUA_USER_TOKEN + @")\b", RegexOptions.Singleline);

      // This panel sets no folding markers, so the restyled range is left without any.
      e.ChangedRange.ClearFoldingMarkers();
    }
    #endregion

    #region Statusbar infos
    /// <summary>
    /// Invokes status widget info update.
    /// </summary>
    public void InvokeStatusInfosUpdate() {
      CustomFastColoredTextBox textarea = _textArea;
      Range sel = textarea.Selection;
      Range norm = sel.Clone();
      norm.Normalize();

      // The text box counts from zero while the status bar counts from one, hence +1. All four
      // events start with an empty handler, so they are raised without a null check.
      CursorPositionChanged(this, new CursorPositionChangedEventArgs(sel.Start.iLine+1, sel.Start.iChar+1));
      SelectionChanged(this, new SelectionChangedEventArgs(norm.End.iLine - norm.Start.iLine + 1, textarea.SelectionLength));
      ZoomChanged(this, new ZoomChangedEventArgs(_textArea.Zoom));
      InsertOrOverwriteModeChanged(this, new InsertOrOverwriteModeChangedEventArgs(_textArea.IsReplaceMode));
    }
    #endregion

    #region Highlight word(s) & search
    /// <summary>
    /// Get RegEx pattern string for find dialog options.
    /// </summary>
    /// <param name="ea"></param>
    /// <param name="regExOptions">Returns RegEx options.</param>
    /// <returns></returns>
    private string _getRegExForFind(FindReplaceArgs ea, out RegexOptions regExOptions) {
      regExOptions = RegexOptions.Singleline;

      // Escaping makes the find text literal, so "a.b" matches only "a.b" and not "axb". Each line is
      // escaped apart, so the line breaks between the lines stay for the replacements below.
      System.String regExPattern = String.Join("\n", ea.FindReplaceSettings.FindText.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Select(Regex.Escape));
      // Prevent multi-line issues with line positions that may not work in UNIX or Mac.
      regExPattern = regExPattern.Replace("\r\n", @"[\s\S]").Replace("\n", @"[\s\S]").Replace("\r", @"[\s\S]");

      // regular expression for matching any word with the specified prefix and suffix
      String regExForWordPreSuf;
      if (ea.FindReplaceSettings.WholeWordOnly.Value) {
        // Whole-word matching relies on \b, so "can" matches in "can.send(" but not in "scan".
        regExForWordPreSuf = @"\b" + regExPattern + @"\b";
      } else {
        regExForWordPreSuf = regExPattern;
      }

      // Set Case Sensitive option of RegEx.
      if (!ea.FindReplaceSettings.CaseSensitive.Value) {
        regExOptions |= RegexOptions.IgnoreCase;
      }

      // Set Find Back option of RegEx.
      if (ea.FindReplaceSettings.FindBack.Value) {
        // RightToLeft makes the matches come out from the end of the range towards its start,
        // which Find and Replace use for backward search.
        regExOptions |= RegexOptions.RightToLeft;
      }

      return regExForWordPreSuf;
    }

    /// <summary>
    /// Remove all highlights and marks.
    /// </summary>
    public void RemoveHighlightWord() {
      // Remove all before highlightings.
      _textArea.VisibleRange.ClearStyle(SameWordsStyle);

      // A null text and a count of -1 mean no find-all is active, which makes the delayed
      // selection handler fall back to same-word marking.
      _FindAllText = null;
      _FindAllRegExOptions = RegexOptions.None;
      _FindAllCount = -1;
    }

    /// <summary>
    /// Find and mark all occurrences of some word or regex.
    /// </summary>
    /// <param name="ea"></param>
    /// <returns>Number of occurrences.</returns>
    public Int32 HighlightAndCount(FindReplaceArgs ea) {
      RemoveHighlightWord();

      // Pattern and options are kept so that scrolling and caret moves can re-mark matches in
      // newly visible lines.
      _FindAllText = _getRegExForFind(ea, out _FindAllRegExOptions);

      // The count covers the whole document, while marking covers only the visible lines.
      Range[] ranges = _textArea.Range.GetRanges(_FindAllText, _FindAllRegExOptions).ToArray();
      _FindAllCount = ranges.Length;

      _findAllHighlight();

      return (Int32)_FindAllCount;
    }

    private void _findAllHighlight() {
      // Marks are drawn only when there is more than one occurrence.
      if (_FindAllCount > 1) {
        Range[] ranges = _textArea.VisibleRange.GetRanges(_FindAllText, _FindAllRegExOptions).ToArray();
        foreach (var r in ranges) {
          r.SetStyle(SameWordsStyle);
        }
      }
    }

    /// <summary>
    /// Find specified search string in a text.
    /// </summary>
    /// <param name="ea"></param>
    /// <returns></returns>
    public bool Find(FindReplaceArgs ea) {
      RemoveHighlightWord();

      // Two cycles: if recycle is true then cycle two times
      Byte cycle = 2;
      while (cycle > 0) {
        RegexOptions regExOptions;
        string regExForFind = _getRegExForFind(ea, out regExOptions);
        // Get current selection range and set specific actions for backward/forward find.
        Range textArea = _textArea.Selection.Clone();
        if (ea.FindReplaceSettings.FindBack.Value) {
          //Start from the beginning of the selection if this selection is empty
          textArea.Start = new Place(textArea.Start.iChar, textArea.Start.iLine);
          textArea.End = new Place(0, 0);
        } else {
          // If the second pass starts from position zero the the first pass the
          // one checks on match at the current position should be avoided as the first range.
          if (cycle == 2 && _textArea.GetLineLength(textArea.Start.iLine) > textArea.Start.iChar) {
            textArea.Start = new Place(textArea.Start.iChar + 1, textArea.Start.iLine);
          } else {
            textArea.Start = new Place(textArea.Start.iChar, textArea.Start.iLine);
          }
          // End at the last char of the last line.
          Int32 maxLastVisibleLine = _textArea.LinesCount - 1;
          Int32 maxLastCharLength  = _textArea.GetLineLength(maxLastVisibleLine);
          if (maxLastCharLength > 0) {
            textArea.End = new Place(maxLastCharLength, maxLastVisibleLine);
          } else {
            textArea.End = new Place(0, maxLastVisibleLine);
          }
        }

        // Find an return over all text areas.
        foreach (Range r in textArea.GetRanges(regExForFind, regExOptions)) {
          _textArea.Selection = r;
          _textArea.DoSelectionVisible();
          _textArea.Invalidate();

          return true;
        }

        cycle--;
        if (cycle == 1) {
          ((frmMain)ParentForm).ApplicationBusy(false, false);
          MessageBox.Show(ParentForm, buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Information,
            caption: "Development", text: "Search has reached the end in this direction.\r\nIt will continue from the other side of the document.");
          ((frmMain)ParentForm).ApplicationBusy(true, false);

          // The caret moves to the opposite edge with an empty selection, so the next pass covers
          // the whole document from there.
          if (ea.FindReplaceSettings.FindBack.Value) {
            _textArea.SelectionStart = _textArea.TextLength;
            _textArea.SelectionLength = 0;
          } else {
            _textArea.SelectionStart = 0;
            _textArea.SelectionLength = 0;
          }
        } else {
          return false;
        }
      }

      return false;
    }
    #endregion

    #region Replace
    /// <summary>
    /// Replace all occurrences of specified search string in a text.
    /// </summary>
    /// <param name="ea">Indicates the find/replace arguments initiating this event.</param>
    /// <param name="statusTxt">Returns info text for status bar.</param>
    /// <returns>Number of replacements.</returns>
    public Int32 ReplaceAll(FindReplaceArgs ea, out string statusTxt) {
      CustomFastColoredTextBox textarea = _textArea;
      Int32 replacements = 0;
      statusTxt = String.Empty;

      RegexOptions regExOptions;
      string regExForFind = _getRegExForFind(ea, out regExOptions);
      Range textArea = _textArea.Selection.Clone();
      //Start from the at zero position
      textArea.Start = new Place(0, 0);
      // End at the last char of the last line.
      textArea.End = new Place(textarea.GetLineLength(textarea.LinesCount - 1), textarea.LinesCount - 1);
      // BeginUpdate and EndUpdate enclose all the replacements, so the text box is not redrawn
      // after each one.
      textarea.BeginUpdate();

      // Forward matches are replaced from the last one back, so a replacement of another length
      // does not shift the places of the matches still to be replaced.
      List<Range> ranges = textArea.GetRanges(regExForFind, regExOptions).ToList();
      if (!ea.FindReplaceSettings.FindBack.Value) {
        ranges.Reverse();
      }
      foreach (Range r in ranges) {
        textarea.Selection = r;
        textarea.SelectedText = ea.FindReplaceSettings.ReplaceText;
        replacements += 1;
      }

      // Back to validate selection.
      textarea.DoSelectionVisible();
      textarea.EndUpdate();

      // Reports the number of matches that were found and replaced.
      statusTxt = "Replacements performed: {0}";
      statusTxt = String.Format(statusTxt, replacements.ToString());

      return replacements;
    }

    /// <summary>
    /// Replace next occurrence of specified search string in a text.
    /// </summary>
    /// <param name="ea">Indicates the find/replace arguments initiating this event.</param>
    /// <returns>Returns value for success and failure.</returns>
    public bool Replace(FindReplaceArgs ea) {
      CustomFastColoredTextBox textarea = _textArea;

      // Two cycles: if recycle is true then cycle two times
      Byte cycle = 2;
      while (cycle > 0) {
        RegexOptions regExOptions;
        string regExForFind = _getRegExForFind(ea, out regExOptions);
        // The words around the selection, from the one where it starts to the one where it ends,
        // so a find text with non-word characters (selected by the click before) can match.
        Range selection = _textArea.Selection.Clone();
        selection.Normalize();
        Range currentWord = new Range(_textArea, selection.GetFragment(@"\w").Start, new Range(_textArea, selection.End, selection.End).GetFragment(@"\w").End);
        string word = currentWord.Text;
        bool wordSelected;
        // These words count as selected only if they match the find pattern themselves.
        // Otherwise the search behaves as a plain find from the caret.
        if (currentWord.GetRanges(regExForFind, regExOptions).Count() == 0) {
          currentWord = null;
          word = "";
          wordSelected = false;
        } else {
          wordSelected = true;

        }
        // Get current selection range and set specific actions for backward/forward find.
        Range textArea = _textArea.Selection.Clone();
        if (ea.FindReplaceSettings.FindBack.Value) {
          if (word.Length > 0) {
            // Backward search starts at the end of the matching word, so the word itself is inside
            // the range and comes first in right-to-left order.
            textArea.Start = new Place(currentWord.End.iChar, textArea.Start.iLine);
          } else {
            textArea.Start = new Place(textArea.Start.iChar, textArea.Start.iLine);
          }
          // Check all from start to end based on current focus position
          // and not inclunding a selected word!
          textArea.End = new Place(0, 0);
        } else {
          // Start from the end of the word if there is a word otherwise from selection.End
          if (word.Length > 0) {
            // if there a word begin starting from first letter of the word
            textArea.Start = new Place(currentWord.Start.iChar, textArea.Start.iLine);
          } else {
            textArea.Start = new Place(textArea.Start.iChar, textArea.Start.iLine);
          }
          //Check whole text otherwise!
          // End at the last char of the last line.
          textArea.End = new Place(textarea.GetLineLength(textarea.LinesCount - 1), textarea.LinesCount - 1);
        }

        // Replace and return over text areas.
        Int32 iter = 0;
        Int32 shift = 0;
        foreach (Range r in textArea.GetRanges(regExForFind, regExOptions)) {
          iter += 1;

          // The matches were found before the replacement, so a later one on the replaced line
          // has moved by the difference in length.
          textarea.Selection = (shift != 0 && r.Start.iLine == textarea.Selection.Start.iLine) ? new Range(textarea, r.Start.iChar + shift, r.Start.iLine, r.End.iChar + shift, r.End.iLine) : r;
          textarea.DoSelectionVisible();

          // When the word at the caret matches, the first match is that word and is replaced, and
          // the second match is only selected before returning true. Without such a word, the
          // first match is selected unreplaced. So one click selects a match and the next click
          // replaces it. If the replaced word was the last match in this direction, the loop ends
          // and the search wraps.
          if (wordSelected && iter == 1) {
            if (!ea.FindReplaceSettings.FindBack.Value) {
              shift = ea.FindReplaceSettings.ReplaceText.Length - r.Text.Length;
            }
            textarea.SelectedText = ea.FindReplaceSettings.ReplaceText;
          } else if (!wordSelected || iter == 2) {
            return true;
          }
        }

        cycle--;
        if (cycle == 1) {
          ((frmMain)ParentForm).ApplicationBusy(false, false);
          MessageBox.Show(ParentForm, buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Information,
            caption: "Development", text: "Search has reached the end in this direction.\r\nIt will continue from the other side of the document.");
          ((frmMain)ParentForm).ApplicationBusy(true, false);

          if (ea.FindReplaceSettings.FindBack.Value) {
            _textArea.SelectionStart = _textArea.TextLength;
            _textArea.SelectionLength = 0;
          } else {
            _textArea.SelectionStart = 0;
            _textArea.SelectionLength = 0;
          }
        } else {
          return false;
        }
      }

      return false;
    }
    #endregion

    #region Comment & Uncomment
    public virtual void UncommentSelected() {
      String commentLinePrefix = _textArea.CommentPrefix;
      // Without a comment prefix there is nothing to add or remove.
      if (String.IsNullOrEmpty(commentLinePrefix)) return;

      // Normalize puts Start before End for the line-prefix operation.
      _textArea.Selection.Normalize();
      _textArea.RemoveLinePrefix(commentLinePrefix);
    }

    public virtual void CommentSelected() {
      String commentLinePrefix = _textArea.CommentPrefix;
      if (String.IsNullOrEmpty(commentLinePrefix)) return;

      _textArea.Selection.Normalize();
      _textArea.InsertLinePrefix(commentLinePrefix);
    }

    public void CommentUncommentSelected(bool uncomment) {
      if (uncomment) {
        UncommentSelected();
      } else {
        CommentSelected();
      }
    }

    /// <summary>
    /// Comment or uncomment in comment style begin with "--".
    /// </summary>
    /// <returns></returns>
    public bool CommentUncomment(bool uncomment) {
      // Requires text and a caret. On an empty document nothing happens and false is returned.
      if (_textArea.TextLength > 0 && _textArea.SelectionStart > -1) {
        // Remembers whether the selection ran backwards before Normalize, so its direction can be
        // restored afterwards.
        bool resShiftSelEnd = _textArea.Selection.Start > _textArea.Selection.End;

        _textArea.Selection.Normalize();
        if (_textArea.Selection.Start.iLine < _textArea.Selection.End.iLine && _textArea.Selection.End.iChar == 0) {
          // Move back with one until start line and end line
          // are in the same range for comment/uncomment lines.
          int iLine = _textArea.Selection.End.iLine;
          int iLinePrev = iLine - 1;

          _textArea.Selection.End = new Place(_textArea.GetLineLength(iLinePrev), iLinePrev);
          this.CommentUncommentSelected(uncomment);

          // For a backward selection, the end is put back at column 0 of the original line and the
          // range is inverted, so the caret returns to the top.
          if (resShiftSelEnd) {
            _textArea.Selection.End = new Place(0, iLine);
            _textArea.Selection.Inverse();
          }
        } else {
          // In the normal case comment lines directly.
          this.CommentUncommentSelected(uncomment);
        }

        return true;
      }

      return false;
    }
    #endregion

    #region Erase
    /// <summary>
    /// Custom backspace function with intelligent movement
    /// out of the current selected text.
    /// </summary>
    /// <returns>True for deleted content, false for nothing to backspace.</returns>
    public bool Backspace() {
      CustomFastColoredTextBox textarea = _textArea;

      // A non-empty selection is deleted as a whole instead of a single character.
      if (!textarea.Selection.IsEmpty) {
        _executeVoidCommandWithPossibleAppBusy(textarea.ClearSelected);
        return true;
      }

      // current position
      Place place = textarea.Selection.Start;
      Place pos = place;

      // moving a back
      if (pos.iChar > 0) {
        pos.iChar--;
      } else if (pos.iLine > 0) {
        // moving to previous line
        // after the line end
        pos.iLine--;
        pos.iChar = textarea.GetLineLength(pos.iLine);
      } else {
        // can't go back
        return false;
      }

      // The range runs from the caret to the neighbouring position, and clearing it removes
      // exactly that character or line break.
      Range r = new Range(textarea, place, pos);
      textarea.Selection = r;
      textarea.ClearSelected();

      return true;
    }

    /// <summary>
    /// Custom delete function with intelligent movement
    /// out of the current selected text.
    /// </summary>
    /// <returns>True for deleted content, false for nothing to delete.</returns>
    public bool Delete() {
      CustomFastColoredTextBox textarea = _textArea;

      if (!textarea.Selection.IsEmpty) {
        _executeVoidCommandWithPossibleAppBusy(textarea.ClearSelected);
        return true;
      }

      // current position
      Place place = textarea.Selection.Start;
      Place pos = place;

      // moving a head
      if (pos.iChar < textarea.Lines[pos.iLine].Length) {
        pos.iChar++;
      } else if (pos.iLine < textarea.LinesCount - 1) {
        // moving to new line
        // set the pos to the head of new line
        pos.iLine++;
        pos.iChar = 0;
      } else {
        // can't go head
        return false;
      }

      Range r = new Range(textarea, place, pos);
      textarea.Selection = r;
      textarea.ClearSelected();

      return true;
    }
    #endregion

    #region Clipboard & Indent
    /// <summary>
    /// Runs an editing command, showing the busy state when the selection or the text pasted
    /// is longer than the configured minimum.
    /// </summary>
    private void _executeVoidCommandWithPossibleAppBusy(Action act, int textLength = 0) {
      int min = ((frmMain)ParentForm).Settings.BehaviorConstantsSettings.MINIMUM_SELECTION_LENGTH_FOR_APPBUSY.Value;

      if (textLength > min || _textArea.SelectionLength > min) {
        ((frmMain)ParentForm).ApplicationBusy(true, true);
        act();
        ((frmMain)ParentForm).ApplicationBusy(false, true);
      } else {
        act();
      }
    }

    public bool Cut() {
      if (_textArea.SelectionLength == 0) {
        return false;
      }
      Clipboard.SetText(_textArea.SelectedText);
      _executeVoidCommandWithPossibleAppBusy(_textArea.ClearSelected);
      return true;
    }

    public bool Copy() {
      if (_textArea.SelectionLength == 0) {
        return false;
      }
      Clipboard.SetText(_textArea.SelectedText);
      return true;
    }

    public bool Paste() {
      if (!Clipboard.ContainsText()) {
        return false;
      }
      string text = Clipboard.GetText();
      _executeVoidCommandWithPossibleAppBusy(() => _textArea.SelectedText = text, text.Length);
      return true;
    }

    public bool IncreaseIndent() {
      _textArea.IncreaseIndent();
      return true;
    }

    public bool DecreaseIndent() {
      _textArea.DecreaseIndent();
      return true;
    }
    #endregion

    #region Goto & Bookmarks
    public bool CurrentLineHasBookmark(out Int32 iLine) {
      iLine = _textArea.Selection.Start.iLine;
      // A negative line index means there is no caret line, so there is no bookmark.
      if (iLine < 0)
        return false;

      foreach (Bookmark bk in _textArea.Bookmarks) {
        if (bk.LineIndex == iLine) {
          return true;
        }
      }
      return false;
    }

    public bool GoToLine(int lineNumber) {
      // Converts the 1-based line number to a 0-based index and clamps it. On a 50-line document,
      // 0 goes to the first line and 999 to the last.
      Int32 line = Math.Min(_textArea.LinesCount - 1, Math.Max(0, lineNumber - 1));

      Range sel = _textArea.Selection.Clone();
      _textArea.Selection = new Range(_textArea, 0, line, 0, line);
      _textArea.DoSelectionVisible();

      // True only when the caret ended up on a different line than before.
      return (sel.Start.iLine != _textArea.Selection.Start.iLine);
    }

    public bool SetBookmark() {
      Int32 iLine;
      bool hasBookmark = this.CurrentLineHasBookmark(out iLine);

      if (!hasBookmark) {
        // A line gets at most one bookmark. Its name is the current time as text.
        Bookmark newBookmark = new Bookmark(_textArea, DateTime.Now.ToString(), iLine);
        _textArea.Bookmarks.Add(newBookmark);
        return true;
      }

      return false;
    }

    public bool RemoveBookmark() {
      Int32 iLine = _textArea.Selection.Start.iLine;
      if (iLine < 0)
        return false;

      // Removes by line index. False when the caret line has no bookmark.
      return _textArea.Bookmarks.Remove(iLine);
    }

    public bool NextBookmark() {
      Int32 iLine = _textArea.Selection.Start.iLine;
      if (iLine < 0)
        return false;

      return _textArea.GotoNextBookmark(iLine);
    }

    public bool PreviousBookmark() {
      Int32 iLine = _textArea.Selection.Start.iLine;
      if (iLine < 0)
        return false;

      return _textArea.GotoPrevBookmark(iLine);
    }

    public bool ClearAllBookmarks() {
      Int32 iLine = _textArea.Selection.Start.iLine;
      if (iLine < 0)
        return false;

      // True only when there was at least one bookmark to clear.
      if (_textArea.Bookmarks.Count > 0) {
        _textArea.Bookmarks.Clear();
        return true;
      }

      return false;
    }
    #endregion

    #region Edit commands
    public void Undo() {
      ((frmMain)ParentForm).ApplicationBusy(true, true);
      _textArea.Undo();
      ((frmMain)ParentForm).ApplicationBusy(false, true);
    }

    public void Redo() {
      ((frmMain)ParentForm).ApplicationBusy(true, true);
      _textArea.Redo();
      ((frmMain)ParentForm).ApplicationBusy(false, true);
    }

    public void ToggleInsert() {
      // Overwrite mode shows a wide, semi-transparent red caret, and insert mode a thin black one.
      if (_textArea.IsReplaceMode) {
        _textArea.IsReplaceMode = false;
        _textArea.WideCaret = false;
        _textArea.CaretColor = _COLOR_CARET_FOR_INSERT;
      } else {
        _textArea.IsReplaceMode = true;
        _textArea.WideCaret = true;
        _textArea.CaretColor = _COLOR_CARET_FOR_OVERWRITE;
      }
      // Raised after the mode has changed, so listeners read the new state.
      InsertOrOverwriteModeChanged(this, new InsertOrOverwriteModeChangedEventArgs(_textArea.IsReplaceMode));

      _textArea.Invalidate();
    }

    public bool SelectAll() {
      if (_textArea.TextLength > 0) {
        _executeVoidCommandWithPossibleAppBusy(_textArea.SelectAll);

        // Update statusbar infos
        CustomFastColoredTextBox textarea = _textArea;
        Range sel = textarea.Selection;
        Range norm = sel.Clone();
        norm.Normalize();
        CursorPositionChanged(this, new CursorPositionChangedEventArgs(sel.Start.iLine+1, sel.Start.iChar+1));
        SelectionChanged(this, new SelectionChangedEventArgs(norm.End.iLine - norm.Start.iLine + 1, textarea.SelectionLength));

        return true;
      }

      return false;
    }
    #endregion

    #region Zoom
    public bool IncreaseZoom() {
      // Zoom steps by 10 and only while below 300, so from 100 it takes 20 steps to reach 300.
      if (_textArea.Zoom < 300) {
        _textArea.Zoom = _textArea.Zoom + 10;
        return true;
      }

      return false;
    }

    public bool DecreaseZoom() {
      // Zoom steps down by 10 and only while above 50.
      if (_textArea.Zoom > 50) {
        _textArea.Zoom = _textArea.Zoom - 10;
        return true;
      }

      return false;
    }

    public bool DefaultZoom() {
      // True only when the zoom actually changed.
      if (_textArea.Zoom != 100) {
        _textArea.Zoom = 100;
        return true;
      }

      return false;
    }
    #endregion

    #region ScriptSintaxhighlight
    private void _textArea_ZoomChanged(object sender, EventArgs e) {
      ZoomChanged(this, new ZoomChangedEventArgs(_textArea.Zoom));
    }

    private void _textArea_SelectionChanged(object sender, EventArgs e) {
      CustomFastColoredTextBox textarea = _textArea;
      Range sel = textarea.Selection;
      Range norm = sel.Clone();
      norm.Normalize();

      CursorPositionChanged(this, new CursorPositionChangedEventArgs(sel.Start.iLine+1, sel.Start.iChar+1));
      SelectionChanged(this, new SelectionChangedEventArgs(norm.End.iLine - norm.Start.iLine + 1, textarea.SelectionLength));
    }

    private void _textArea_SelectionChangedDelayed(object sender, EventArgs e) {
      CustomFastColoredTextBox textarea = (CustomFastColoredTextBox)sender;
      Int32 numberOfSingleChar = textarea.SelectionLength;
      Int32 numberOfSelectedLines = Math.Abs(textarea.Selection.ToLine - textarea.Selection.FromLine) + 1;

      // Remove all before highlightings.
      textarea.VisibleRange.ClearStyle(SameWordsStyle);

      // With no find-all active, the word under the caret is marked throughout the visible text.
      // Otherwise the last find-all pattern is marked again. Every exit path still reports the
      // selection.
      if (String.IsNullOrEmpty(_FindAllText)) {
        // A non-empty selection suppresses same-word marking.
        if (!textarea.Selection.IsEmpty) {
          // Current selection is not empty.
          SelectionChanged(this, new SelectionChangedEventArgs(numberOfSelectedLines, numberOfSingleChar));
          return;
        }

        // Get word from current selection.
        Range currentWord = textarea.Selection.GetFragment(@"\w");
        string word = currentWord.Text;
        if (word.Length == 0) {
          // Do nothing because there is no selection as word.
          SelectionChanged(this, new SelectionChangedEventArgs(numberOfSelectedLines, numberOfSingleChar));
          return;
        }

        // Find current word pre and suf fixed in all visible text -> sorting is not necessary because they are all the same
        Range[] rar = textarea.VisibleRange.GetRanges(@"\b" + word + @"\b").ToArray();
        if (rar.Length == 0) {
          // Nothing to highlight.
          SelectionChanged(this, new SelectionChangedEventArgs(numberOfSelectedLines, numberOfSingleChar));
          return;
        }

        // Highlight all founded ranges.
        foreach (Range r in rar) {
          r.SetStyle(SameWordsStyle);
        }
      } else {
        // Highlight all found occurrences of previous search space
        _findAllHighlight();
      }

      SelectionChanged(this, new SelectionChangedEventArgs(numberOfSelectedLines, numberOfSingleChar));
    }

    /// <summary>
    /// Same-word and find-all marks are applied only to the visible range, so scrolling re-runs the
    /// delayed handler to mark lines that have just come into view.
    /// </summary>
    private void _textArea_Scroll(object sender, ScrollEventArgs e) {
      _textArea_SelectionChangedDelayed(sender, new EventArgs());
    }

    /// <summary>
    /// This is the only place shown that runs _LuaSyntaxHighlight. It restyles whole visible lines,
    /// from column 0 of the first visible line to the end of the last one.
    /// </summary>
    private void _textArea_VisibleRangeChanged(object sender, EventArgs e) {
      CustomFastColoredTextBox textarea = (CustomFastColoredTextBox)sender;
      Int32 startVisibleLineNumber = textarea.VisibleRange.Start.iLine;
      Int32 endVisibleLineNumber   = textarea.VisibleRange.End.iLine;
      // Get range from start to end of visible area
      Range textRange = new Range(textarea, new Place(0, startVisibleLineNumber), new Place(textarea.GetLineLength(endVisibleLineNumber), endVisibleLineNumber));

      TextChangedEventArgs args = new TextChangedEventArgs(textRange);
      _LuaSyntaxHighlight(args);
    }
    #endregion

    #region TextArea text events
    /// <summary>
    /// Mirrors the text box's changed flag into the development object and the tab header. Parent
    /// must be a TabFilePage whose control at INDEX_OF_DEVELOPMENTPANEL_CONTROL is this panel's
    /// type, or the casts throw.
    /// </summary>
    private void _TextArea_TextChanged(object sender, TextChangedEventArgs ea) {
      TabFilePage tabFilePage = (TabFilePage)this.Parent;
      DevelopmentPanel devPanel = (DevelopmentPanel)tabFilePage.Controls[INDEX_OF_DEVELOPMENTPANEL_CONTROL];

      Boolean hasChanged = TextArea.IsChanged;                              // Set modified state on development
      devPanel.Development.Modified = hasChanged;

      tabFilePage.Modified = hasChanged;                                    // Set modified state in TabPage header
    }
    #endregion

    #region Panel setup
    /// <summary>
    /// Builds the word lists, creates the text area with its settings and
    /// completion menu and adds this panel to the parent.
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="font"></param>
    /// <param name="zoom"></param>
    private void _setPanel(TabFilePage parent, Font font, Int32 zoom) {
      // Words for completion without class markers.
      _WORDS_LIST_LUA_ALL = new List<string>(_WORDS_LIST_LUA_KEYWORDS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_BASIC_FUNCTIONS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_STR_TAB_MATH_FUNCTIONS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_IO_OS_PACKAGE_FUNCTIONS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_METAMETHODS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_ELROLIN_FUNCTIONS);
      _WORDS_LIST_LUA_ALL.AddRange(_WORDS_LIST_LUA_USER_TOKEN);
      // Class markers are stripped only for completion, so "§string" is offered as "string". The
      // highlighting lists keep the marker.
      for (Int32 i = 0; i < _WORDS_LIST_LUA_ALL.Count; i++) {
        string word = _WORDS_LIST_LUA_ALL[i];
        if (word.Contains(_CLASS_WORD_MARKER)) {
          _WORDS_LIST_LUA_ALL[i] = word.Replace(_CLASS_WORD_MARKER, "");
        }
      }

      // The combined list is sorted so the completion menu shows entries alphabetically.
      _WORDS_LIST_LUA_ALL.Sort();
      _WORDS_LIST_LUA_KEYWORDS.Sort();
      _WORDS_LIST_LUA_BASIC_FUNCTIONS.Sort();
      _WORDS_LIST_LUA_STR_TAB_MATH_FUNCTIONS.Sort();
      _WORDS_LIST_LUA_IO_OS_PACKAGE_FUNCTIONS.Sort();
      _WORDS_LIST_LUA_METAMETHODS.Sort();
      _WORDS_LIST_LUA_ELROLIN_FUNCTIONS.Sort();
      _WORDS_LIST_LUA_USER_TOKEN.Sort();

      // Alternation strings for the highlighting patterns.
      _WORDS_STRING_LUA_KEYWORDS                = String.Join("|", _WORDS_LIST_LUA_KEYWORDS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_BASIC_FUNCTIONS         = String.Join("|", _WORDS_LIST_LUA_BASIC_FUNCTIONS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_STR_TAB_MATH_FUNCTIONS  = String.Join("|", _WORDS_LIST_LUA_STR_TAB_MATH_FUNCTIONS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_IO_OS_PACKAGE_FUNCTIONS = String.Join("|", _WORDS_LIST_LUA_IO_OS_PACKAGE_FUNCTIONS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_METAMETHODS             = String.Join("|", _WORDS_LIST_LUA_METAMETHODS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_ELROLIN_FUNCTIONS     = String.Join("|", _WORDS_LIST_LUA_ELROLIN_FUNCTIONS.Where(s => !s.StartsWith("#")).ToList());
      _WORDS_STRING_LUA_USER_TOKEN              = String.Join("|", _WORDS_LIST_LUA_USER_TOKEN.Where(s => !s.StartsWith("#")).ToList());

      _textArea = new CustomFastColoredTextBox();
      _textArea.Dock = DockStyle.Fill;
      _textArea.BorderStyle = BorderStyle.Fixed3D;
      // The custom language turns off the built-in highlighter, so colouring comes only from
      // _LuaSyntaxHighlight.
      _textArea.Language = Language.Custom;
      // The marker style is registered with the text box before it is used for same-word and
      // find-all marks.
      _textArea.AddStyle(SameWordsStyle);
      _textArea.Font = font;
      _textArea.ShowLineNumbers = true;
      _textArea.ShowScrollBars = true;
      _textArea.TabLength = _TAB_LENGTH;
      _textArea.CaretVisible = true;
      _textArea.CaretBlinking = false;
      _textArea.WideCaret = false;
      _textArea.ShowCaretWhenInactive = false;
      _textArea.AutoIndent = true;
      _textArea.AutoIndentChars = false;
      _textArea.AutoIndentCharsPatterns = null;
      _textArea.AutoIndentExistingLines = false;
      _textArea.WordWrap = false;
      _textArea.WordWrapMode = WordWrapMode.WordWrapControlWidth;
      _textArea.WordWrapAutoIndent = false;
      _textArea.WordWrapIndent = 0;
      // Comment and uncomment use this prefix. If it is empty, they do nothing.
      _textArea.CommentPrefix = "--";

      // Colors
      _textArea.BackColor = Color.White;
      _textArea.BookmarkColor = Color.CadetBlue;
      _textArea.CaretColor = _COLOR_CARET_FOR_INSERT;
      _textArea.ChangedLineColor = Color.Transparent;
      _textArea.CurrentLineColor = Color.Yellow;
      _textArea.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      _textArea.FoldingIndicatorColor = Color.Green;
      _textArea.ForeColor = SystemColors.ControlText;
      _textArea.IndentBackColor = Color.WhiteSmoke;
      _textArea.LineNumberColor = Color.Teal;
      _textArea.PaddingBackColor = Color.Transparent;
      _textArea.SelectionColor = Color.FromArgb(60, 0, 0, 255);
      _textArea.ServiceColors.CollapseMarkerBackColor = Color.White;
      _textArea.ServiceColors.CollapseMarkerBorderColor = Color.Silver;
      _textArea.ServiceColors.CollapseMarkerForeColor = Color.Silver;
      _textArea.ServiceColors.ExpandMarkerBackColor = Color.White;
      _textArea.ServiceColors.ExpandMarkerBorderColor = Color.Silver;
      _textArea.ServiceColors.ExpandMarkerForeColor = Color.Red;
      _textArea.ServiceLinesColor = Color.Silver;
      _textArea.TextAreaBorderColor = Color.Black;
      // Styling is limited to the changed range rather than the whole text.
      _textArea.HighlightingRangeType = HighlightingRangeType.ChangedRange;

      // Hotkeys handled by the application instead of the text box.
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.N);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.O);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.S);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.S);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.W);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.W);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.F);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.H);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Z);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Y);
      _textArea.HotkeysMapping.Remove(Keys.Back);
      _textArea.HotkeysMapping.Remove(Keys.Insert);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Tab);
      _textArea.HotkeysMapping.Remove(Keys.Shift | Keys.Tab);
      _textArea.HotkeysMapping.Remove(Keys.Delete);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.X);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.C);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.V);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.K);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.K);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.A);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Add);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Subtract);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Divide);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.B);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.B);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Alt | Keys.N);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Alt | Keys.P);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Alt | Keys.B);
      _textArea.HotkeysMapping.Remove(Keys.Tab);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.C);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.U);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.U);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Delete);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Back);
      _textArea.HotkeysMapping.Remove(Keys.Shift | Keys.Delete);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Insert);
      _textArea.HotkeysMapping.Remove(Keys.Shift | Keys.Insert);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.R);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Z);
      _textArea.HotkeysMapping.Remove(Keys.Alt | Keys.Back);
      _textArea.HotkeysMapping.Remove(Keys.F3);
      _textArea.HotkeysMapping.Remove(Keys.Alt | Keys.F);
      _textArea.HotkeysMapping.Remove(Keys.Control | Keys.Shift | Keys.N);

      // SelectionChangedDelayed and the delayed text event fire 100 ms after the last change, so
      // marking does not run on every keystroke.
      _textArea.DelayedEventsInterval = 100;
      _textArea.DelayedTextChangedInterval = 100;
      _textArea.Zoom = zoom;
      // Zoom is set first so that the left padding uses the zoomed character height.
      _textArea.LeftPadding = _textArea.CharHeight;
      _textArea.LineInterval = 0;
      _textArea.Paddings = new Padding(3, 0, 12, 6);
      _textArea.Margin = new Padding(3, 3, 3, 3);

      this.Controls.Add(_textArea);
      this.Dock = DockStyle.Fill;
      parent.Controls.Add(this);

      // The code is loaded after the panel has been added to the tab page.
      _textArea.Text = Development.Code;

      // Completion menu
      _popUpMenu = new AutocompleteMenu(_textArea);
      // The dot is part of the fragment, so typing "string.f" offers "string.find" and
      // "string.format".
      _popUpMenu.SearchPattern = @"[\w\.]";
      foreach (string word in _WORDS_LIST_LUA_ALL) {
        _AUTOCOMPLETE_ITEMS.Add(new FCTB_MethodAutocompleteItem(word));
      }
      _popUpMenu.Items.SetAutocompleteItems(_AUTOCOMPLETE_ITEMS);
      _popUpMenu.AllowTabKey = true;
      // The menu needs at least two typed characters and appears after 500 ms.
      _popUpMenu.MinFragmentLength = 2;
      _popUpMenu.AppearInterval = 500;
    }
    #endregion
    #endregion

    #region C-tor(s) and D-tor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="development"></param>
    /// <param name="fullFileName"></param>
    /// <param name="font"></param>
    /// <param name="zoom"></param>
    public DevelopmentPanel(TabFilePage parent, DEV_Development development, String fullFileName, Font font, Int32 zoom) {
      InitializeComponent();                                                // InitializeComponent first to share font of parent

      _development         = development;
      _fullFileName        = fullFileName;

      // The panel builds the text area and loads the code before the undo history is cleared.
      // Loading therefore cannot be undone and does not count as a change.
      _setPanel(parent, font, zoom);
      CustomFastColoredTextBox textarea = _textArea;

      _textArea.ClearUndo();                                                // Clean undo buffer.
      _textArea.IsChanged = false;                                          // Set unmodified default.

      #region Set TextArea events
      // Handlers are attached only after loading, so setting the initial text does not mark the
      // tab as modified.
      textarea.ZoomChanged += new EventHandler(_textArea_ZoomChanged);

      textarea.TextChanged += new EventHandler<TextChangedEventArgs>(this._TextArea_TextChanged);
      textarea.VisibleRangeChanged += new EventHandler(this._textArea_VisibleRangeChanged);
      textarea.SelectionChanged += new EventHandler(this._textArea_SelectionChanged);
      textarea.SelectionChangedDelayed += new EventHandler(this._textArea_SelectionChangedDelayed);
      textarea.Scroll += new ScrollEventHandler(this._textArea_Scroll);
      #endregion
    }

    /// <summary>
    /// The parameterless constructor only initializes the component and leaves no text area.
    /// </summary>
    private DevelopmentPanel() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "DevelopmentPanel";
      this.ResumeLayout(false);
    }
    #endregion

    #region Properties
    public String FullFileName {
      get { return _fullFileName; }
      set { _fullFileName = value; }
    }

    public DEV_Development Development {
      get { return _development; }
    }

    public CustomFastColoredTextBox TextArea {
      get { return _textArea; }
    }

    public bool CanUndo { get { return _textArea.UndoEnabled; } }
    public bool CanRedo { get { return _textArea.RedoEnabled; } }

    public String SelectedText { get { return _textArea.SelectedText; } }
    public Int32 SelectionLength { get { return _textArea.SelectionLength; } }
    #endregion

    #region Delegates & Events
    /// <summary>
    /// Handler for InsertOrOverwriteModeChanged event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void InsertOrOverwriteModeChangedEvent(object sender, InsertOrOverwriteModeChangedEventArgs args);

    /// <summary>
    /// Fired if insert/overwrite mode changes.
    /// </summary>
    public event InsertOrOverwriteModeChangedEvent InsertOrOverwriteModeChanged = delegate(object sender, InsertOrOverwriteModeChangedEventArgs args) { };

    /// <summary>
    /// Handler for ZoomChanged event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void ZoomChangedEvent(object sender, ZoomChangedEventArgs args);

    /// <summary>
    /// Fired if ZoomChanged event triggers.
    /// </summary>
    public event ZoomChangedEvent ZoomChanged = delegate(object sender, ZoomChangedEventArgs args) { };

    /// <summary>
    /// Handler for SelectionChanged event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void SelectionChangedEvent(object sender, SelectionChangedEventArgs args);

    /// <summary>
    /// Fired if the selection changes.
    /// </summary>
    public event SelectionChangedEvent SelectionChanged = delegate(object sender, SelectionChangedEventArgs args) { };

    /// <summary>
    /// Handler for CursorPositionChanged event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void CursorPositionChangedEvent(object sender, CursorPositionChangedEventArgs args);

    /// <summary>
    /// Fired if the cursor position changes.
    /// </summary>
    public event CursorPositionChangedEvent CursorPositionChanged = delegate(object sender, CursorPositionChangedEventArgs args) { };
    #endregion
  }
  #endregion
}
