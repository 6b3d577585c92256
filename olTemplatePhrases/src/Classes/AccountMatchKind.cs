/*
 * Names five kinds of account match built from number, name and address, with None first.
 */
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace olTemplatePhrases.Classes
{
	/// <summary>
	/// Account-To
	/// </summary>
	[ComVisible(false)]
	public enum AccountMatchKind
	{
		None,
		NumberAndAddress,
		NumberAndName,
		NameAndAddress,
		Address
	}
}
