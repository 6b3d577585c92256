using System.Drawing;
using System.Windows.Forms;
using olTemplatePhrases;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Message boxes in the add-in's own dialog. The icon is the product icon the caller shows
	/// with; the dialog has no title-bar icon, so only the kind of message picks the picture.
	/// </summary>
	public static class Messages
	{
		public static void ShowWarning(Icon icon, string text, string caption)
		{
			ShowWarning(null, icon, text, caption);
		}

		public static void ShowWarning(IWin32Window owner, Icon icon, string text, string caption)
		{
			MessageBoxForm.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void ShowInformation(Icon icon, string text, string caption)
		{
			MessageBoxForm.Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowQuestion(Icon icon, string text, string caption, MessageBoxButtons buttons)
		{
			return ShowQuestion(null, icon, text, caption, buttons);
		}

		public static DialogResult ShowQuestion(IWin32Window owner, Icon icon, string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBoxForm.Show(owner, text, caption, buttons, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Asks with a "don't ask again" check box labelled checkCaption; dontAskAgain receives its
		/// state when the dialog closes, whichever button closed it.
		/// </summary>
		public static DialogResult ShowQuestion(Icon icon, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool dontAskAgain)
		{
			return MessageBoxForm.Show(null, text, caption, buttons, MessageBoxIcon.Question, checkCaption, ref dontAskAgain);
		}
	}
}
