using System;
using System.Drawing;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The product values the licence code works with: the licence object's type, the product's
	/// name, version, key prefix and protection key, its web pages, help and icon.
	/// </summary>
	public class AdxThreadInfoProperties
	{
		/// <summary>
		/// The type of the licence object; AdxThreadInfo creates one instance of it.
		/// </summary>
		public Type InterfaceType { get; set; }

		public string ProductVersion { get; set; }

		public string ProductName { get; set; }

		/// <summary>
		/// The name the licence dialogs show in their title bars.
		/// </summary>
		public string ProductNameShort { get; set; }

		/// <summary>
		/// The product's key in the licence object.
		/// </summary>
		public string ProductKeyPrefix { get; set; }

		public string ProductHomePage { get; set; }

		public string ProductBuyPage { get; set; }

		public string HelpFilename { get; set; }

		/// <summary>
		/// The registry key under Software where the trial note date is kept.
		/// </summary>
		public string ProductProtKey { get; set; }

		public Icon ProductIcon { get; set; }
	}
}
