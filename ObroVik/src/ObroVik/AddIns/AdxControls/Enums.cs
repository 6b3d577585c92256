namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// The look of a Button.
	/// </summary>
	public enum ButtonType
	{
		/// <summary>White with a grey border.</summary>
		Normal,
		/// <summary>Light grey with a grey border, for secondary dialog buttons.</summary>
		Flat,
		/// <summary>Blue with white text, for the main action of a dialog.</summary>
		Primary,
		/// <summary>No border and no fill until the mouse is over it, for toolbar icons.</summary>
		FlatSquare,
		/// <summary>As FlatSquare, for a button in a row below another toolbar.</summary>
		FlatSquareNoTopBorder,
		/// <summary>Blue with no border, for the main toolbar command.</summary>
		FlatPopup
	}

	/// <summary>
	/// The kind of text a Label shows. Its colour and font come from ForeColor and Font.
	/// </summary>
	public enum LabelType
	{
		Text,
		ThreeD,
		Accent,
		Muted
	}

	/// <summary>
	/// The frame of a Panel.
	/// </summary>
	public enum PanelType
	{
		/// <summary>A one-pixel grey border.</summary>
		Default,
		/// <summary>No border.</summary>
		Flat,
		/// <summary>No border.</summary>
		BorderLess
	}

	/// <summary>
	/// How a TabControl lays out its headers.
	/// </summary>
	public enum TabType
	{
		/// <summary>Headers as wide as their captions, pressed header underlined or framed.</summary>
		Borderless,
		/// <summary>Headers sharing the whole width equally.</summary>
		Fixed,
		/// <summary>Headers as wide as their captions, like document tabs.</summary>
		MDI,
		/// <summary>Headers as wide as their captions, like the pages of a settings tree.</summary>
		Tree
	}

	/// <summary>
	/// How a text box reports an invalid value.
	/// </summary>
	public enum TextBoxErrorMode
	{
		/// <summary>A red border.</summary>
		Error,
		/// <summary>A helper text chosen by the owner.</summary>
		CustomHelper
	}
}
