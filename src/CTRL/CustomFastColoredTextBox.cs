using FastColoredTextBoxNS;

namespace BriveRa.CTRL {

  /// <summary>
  /// The Development tab's text area.
  /// </summary>
  public class CustomFastColoredTextBox : FastColoredTextBox {
  }

  /// <summary>
  /// A Lua word offered by the completion menu, such as "string.format".
  /// </summary>
  public class FCTB_MethodAutocompleteItem : AutocompleteItem {
    public FCTB_MethodAutocompleteItem(string text) : base(text) {
    }
  }
}
