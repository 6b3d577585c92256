using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A number box with up and down buttons.
	/// </summary>
	public class Spinner : NumericUpDown
	{
		private bool allowDecimalValues = true;

		/// <summary>
		/// When false only whole numbers can be entered: DecimalPlaces is 0 and a decimal
		/// separator typed by the user is ignored.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowDecimalValues
		{
			get { return allowDecimalValues; }
			set
			{
				allowDecimalValues = value;
				if (!value)
					DecimalPlaces = 0;
			}
		}

		/// <summary>
		/// Selects the whole number when the box gets the focus, so typing replaces it.
		/// </summary>
		[DefaultValue(false)]
		public bool SelectAllOnFocus { get; set; }

		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (SelectAllOnFocus)
				Select(0, Text.Length);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!allowDecimalValues && (e.KeyChar == '.' || e.KeyChar == ','))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
