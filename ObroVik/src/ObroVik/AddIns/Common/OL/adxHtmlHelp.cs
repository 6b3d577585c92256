using System;
using System.Diagnostics;

namespace ObroVik.AddIns.Common.OL
{
	/// <summary>
	/// Opens the product help in the system's handler for the link.
	/// </summary>
	public static class adxHtmlHelp
	{
		/// <summary>
		/// Appends parameters to a web link as its query ("?" first, "&amp;" after an existing
		/// query). Anything that is not an http or https link, such as a help file, and empty
		/// parameters leave the link as it is.
		/// </summary>
		public static string TryAddParams(string link, string parameters)
		{
			Uri uri;
			if (string.IsNullOrEmpty(parameters) || !Uri.TryCreate(link, UriKind.Absolute, out uri)
				|| (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return link;
			return link + (string.IsNullOrEmpty(uri.Query) ? "?" : "&") + parameters;
		}

		/// <summary>
		/// Opens the help link with the host's major version added as "hostversion" (for example
		/// hostversion=15) before the given parameters.
		/// </summary>
		public static void ShowHelpWithHostVersion(string link, string parameters)
		{
			string hostVersion = "hostversion=" + (int)adxOutlookUtils.Application.appVersion;
			Process.Start(TryAddParams(link, string.IsNullOrEmpty(parameters) ? hostVersion : hostVersion + "&" + parameters));
		}
	}
}
