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
		/// Kept for the designer; the focus leaves the text as it is.
		/// </summary>
		[DefaultValue(false)]
		public bool SelectAllOnFocus { get; set; }

		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!allowDecimalValues && (e.KeyChar == '.' || e.KeyChar == ','))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
