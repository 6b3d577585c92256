using System;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// A copy of the data of one clipboard format, kept so it can be put back later.
	/// </summary>
	public class DataClip
	{
		public DataClip(uint format, string formatName, byte[] buffer)
		{
			Format = format;
			FormatName = formatName;
			Buffer = buffer;
		}

		public uint Format { get; private set; }

		/// <summary>
		/// The registered name of the format, or "0" for a standard format.
		/// </summary>
		public string FormatName { get; set; }

		public byte[] Buffer { get; private set; }

		/// <summary>
		/// The size of the data in bytes, in the form the memory functions take.
		/// </summary>
		public UIntPtr Size
		{
			get { return new UIntPtr((uint)Buffer.Length); }
		}
	}
}
