using System;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// What a long task run through ProgressMethodRet is given.
	/// </summary>
	public class ProgressValueArgs : EventArgs
	{
	}
}
