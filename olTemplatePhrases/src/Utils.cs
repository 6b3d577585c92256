using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.InteropServices.ComTypes;
using Word = Microsoft.Office.Interop.Word;
using ObroVik.AddIns.Common;

namespace olTemplatePhrases
{
	internal static class Utils
	{
		[DllImport("ole32.dll")]
		private static extern void ReleaseStgMedium(ref STGMEDIUM pmedium);

		/// <summary>
		/// Walks the formats the data object offers and returns the first whose registered
		/// clipboard name is "Rich Text Format".
		/// </summary>
		public static bool GetRTFFormat(IDataObject DataObject, ref FORMATETC RTFFormat)
		{
			//Get the enumerator for the formats
			IEnumFORMATETC IEnumFormats = DataObject.EnumFormatEtc(
				DATADIR.DATADIR_GET);

			FORMATETC[] rgelt = new FORMATETC[1];

			try
			{
				bool gotRTF = false;

				//Loop while S_OK (return value is an integer)
				StringBuilder s = new StringBuilder(255);

				// Next returns 0 (S_OK) while one more format was fetched; any other value ends
				// the loop.
				while ((IEnumFormats.Next(1, rgelt, null) == 0) && (gotRTF == false))
				{
					// The buffer holds 255 characters and at most 254 are requested, leaving room
					// for the terminator.
					Win32ClipboardAPI.GetClipboardFormatName((uint)rgelt[0].cfFormat, s, 254);
					//WordXP = Rich Text Format
					if (s.ToString() == "Rich Text Format")
					{
						RTFFormat = rgelt[0];
						return true;
					}
				}
				return false;
			}
			catch
			{
				// Any COM failure while enumerating is treated as "no RTF available".
				return false;
			}
		}
		public static String GetRtfFromWord(Word._Document WordDocument)
		{
			IDataObject rtfDataObject = WordDocument as IDataObject;

			//Declare our structures to receive the data
			FORMATETC RTFFormat = new FORMATETC();
			STGMEDIUM theSTGMedium = new STGMEDIUM();

			String result = "";

			//Call our method to return the RTF format
			if (GetRTFFormat(rtfDataObject, ref RTFFormat))
			{
				//Get our format into the struct
				theSTGMedium.tymed = RTFFormat.tymed;

				//Actually Get the Data
				rtfDataObject.GetData(ref RTFFormat, out theSTGMedium);

				//Use the Marshal class to return the data from the pointer as a ASCII string

				IntPtr ptr = Win32MemoryAPI.GlobalLock(theSTGMedium.unionmember);
				try
				{
					// The RTF is read as an ANSI string up to the first null byte.
					result = Marshal.PtrToStringAnsi(ptr);
				}
				finally
				{
					Win32MemoryAPI.GlobalUnlock(theSTGMedium.unionmember);
					ReleaseStgMedium(ref theSTGMedium);
				}
			}
			return result;
		}
		public static String GetSelectionRtfFromWord(Word._Document WordDocument)
		{
			String result = String.Empty;
			Word.Application wordApp = WordDocument.Application;
			Word.Selection wordSelection = wordApp.Selection;
			try
			{
				// Positions are captured before the RTF is loaded and applied as character offsets
				// in the RichTextBox, so the result depends on the two counting characters the
				// same way.
				Int32 selStart = wordSelection.Start;
				Int32 selEnd = wordSelection.End; 
				System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
				rtb.Rtf = Utils.GetRtfFromWord(WordDocument);
				rtb.Select(selStart, selEnd - selStart);
				result = rtb.SelectedRtf;
			}
			finally
			{
				// Only the selection and application wrappers obtained here are released; the
				// document passed in stays owned by the caller.
				if (wordSelection != null) Marshal.ReleaseComObject(wordSelection);
				if (wordApp != null) Marshal.ReleaseComObject(wordApp);
			}
			return result;
		}
		public static void SetRtfToWord(String RtfText, ref Word._Document WordDocument)
		{
			IDataObject rtfDataObject = WordDocument as IDataObject;

			//Declare our structures to receive the data
			FORMATETC RTFFormat = new FORMATETC();
			STGMEDIUM theSTGMedium = new STGMEDIUM();

			//Call our method to return the RTF format
			if (GetRTFFormat(rtfDataObject, ref RTFFormat))
			{
				//Get our format into the struct
				theSTGMedium.tymed = RTFFormat.tymed;

				//Convert our string to a byte array - this is what we are actually passing
				//as the handle to our data - via the IntPtr - in STGMEDIUM
				byte[] b = new UTF8Encoding().GetBytes(RtfText);
				theSTGMedium.unionmember = Marshal.AllocHGlobal(b.Length);
				Marshal.Copy(b, 0, theSTGMedium.unionmember, b.Length);

				//Set the data
				rtfDataObject.SetData(ref RTFFormat, ref theSTGMedium, true);
			}
		}

		public static String GetAppVersion()
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Version version = assembly.GetName().Version;
			return String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
		}
	}
}
