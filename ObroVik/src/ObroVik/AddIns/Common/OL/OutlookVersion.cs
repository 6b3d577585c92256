namespace ObroVik.AddIns.Common.OL
{
	/// <summary>
	/// Host versions by major version number, so a value can be compared with the number itself
	/// ((int)ol_2013 is 15). The text after the underscore is the product year.
	/// </summary>
	public enum OutlookVersion
	{
		UNSUPPORTED = 0,
		ol_2003 = 11,
		ol_2007 = 12,
		ol_2010 = 14,
		ol_2013 = 15,
		ol_2016 = 16
	}
}
