/*
 * Reads single MAPI properties from COM objects, and resolves an address-book name to an SMTP
 * address, through native MAPI calls. Each property reader takes a COM pointer for the object and
 * asks HrGetOneProp for one tag. It copies the value out of the returned SPropValue, then in a
 * finally block frees the MAPI buffer and releases the COM pointer. GetSMTPAddress relies on
 * GetAddrBook, which initializes MAPI, logs on and opens the address book, and GetSMTPAddress
 * releases the book it receives. GetMAPIProp and GetBoolMAPIProp first query the object for a
 * specific interface and call MAPIInitialize on each use.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.OL
{
	public class MAPIFunctions
	{
		/// <summary>
		/// Returns the ANSI string for a fixed tag, or an empty string when HrGetOneProp returns
		/// nonzero. The SPropValue's Value field is taken as a pointer to the characters, which are
		/// copied out before the buffer is freed.
		/// </summary>
		public static string GetBody(object oMAPIObject)
		{
			IntPtr pUnknown = IntPtr.Zero;
			string sBody = string.Empty;
			IntPtr pValues = IntPtr.Zero;
			try
			{
				// The pointer from GetIUnknownForObject carries its own reference, which the
				// finally block releases. pValues starts at zero so the finally block can tell
				// whether MAPI filled in a buffer.
				pUnknown = Marshal.GetIUnknownForObject(oMAPIObject);
				int nResult = MAPI.HrGetOneProp(pUnknown, 0x1000001E, out pValues);
				if (nResult == 0)
				{
					MAPI.SPropValue PropValue = (MAPI.SPropValue)Marshal.PtrToStructure(pValues, typeof(MAPI.SPropValue));
					sBody = Marshal.PtrToStringAnsi(new IntPtr(PropValue.Value));
				}
			}
			finally
			{
				// sBody is already a managed copy, so freeing the MAPI buffer here does not affect
				// the returned string.
				if (pValues != System.IntPtr.Zero) MAPI.MAPIFreeBuffer(pValues);
				if (pUnknown != System.IntPtr.Zero) Marshal.Release(pUnknown);
			}
			return sBody;
		}

		/// <summary>
		/// Follows the same steps as GetBody with a different tag, and returns an empty string when
		/// the property cannot be read.
		/// </summary>
		public static string GetTransportHeader(object oMAPIObject)
		{
			IntPtr pUnknown = IntPtr.Zero;

			string sBody = string.Empty;
			IntPtr pValues = IntPtr.Zero;
			try
			{
				pUnknown = Marshal.GetIUnknownForObject(oMAPIObject);
				int nResult = MAPI.HrGetOneProp(pUnknown, 0x007D001E, out pValues);
				if (nResult == 0)
				{
					MAPI.SPropValue r = (MAPI.SPropValue)Marshal.PtrToStructure(pValues, typeof(MAPI.SPropValue));
					sBody = Marshal.PtrToStringAnsi(new IntPtr(r.Value));
				}
			}
			finally
			{
				if (pValues != System.IntPtr.Zero) MAPI.MAPIFreeBuffer(pValues);
				if (pUnknown != System.IntPtr.Zero) Marshal.Release(pUnknown);
			}
			return sBody;
		}

		/// <summary>
		/// Falls back to DateTime.Now, which is local time, when the property cannot be read. On
		/// success the 64-bit Value is read as a file time, and the result has UTC kind.
		/// </summary>
		public static System.DateTime GetMapiTimeProperty(object oMAPIObject)
		{
			DateTime dtPR_LOCAL_COMMIT_TIME_MAX = System.DateTime.Now;
			IntPtr pUnknown = IntPtr.Zero;
			IntPtr pValues = IntPtr.Zero;
			try
			{
				pUnknown = Marshal.GetIUnknownForObject(oMAPIObject);
				int nResult = MAPI.HrGetOneProp(pUnknown, 0x0E060040, out pValues);
				if (nResult == 0)
				{
					MAPI.SPropValue PropValue = (MAPI.SPropValue)Marshal.PtrToStructure(pValues, typeof(MAPI.SPropValue));
					dtPR_LOCAL_COMMIT_TIME_MAX = System.DateTime.FromFileTimeUtc(PropValue.Value);
				}
			}
			finally
			{
				if (pValues != System.IntPtr.Zero) MAPI.MAPIFreeBuffer(pValues);
				if (pUnknown != System.IntPtr.Zero) Marshal.Release(pUnknown);
			}
			return dtPR_LOCAL_COMMIT_TIME_MAX;
		}

		/// <summary>
		/// Returns an empty string when no address book comes back or the name does not resolve.
		/// </summary>
		public static string GetSMTPAddress(string exchangeAddress)
		{
			string sSMTPAddress = string.Empty;

			MAPI.IAddrBook addrBook = GetAddrBook();
			if (addrBook != null)
			{
				try
				{
					// Builds two 16-byte unmanaged blocks by hand. adrList gets a tag at offset 0,
					// zero at 4 and the ANSI name pointer at 8. resolvedMembers gets 1 at 0, 0 at
					// 4, 1 at 8 and the adrList address at 12.
					IntPtr bin = System.IntPtr.Zero;
					IntPtr adrList = Marshal.AllocHGlobal(16);
					IntPtr resolvedMembers = Marshal.AllocHGlobal(16);

					Marshal.WriteInt32(adrList, 805371934);
					Marshal.WriteInt32(new IntPtr(adrList.ToInt32() + 4), 0);
					bin = Marshal.StringToHGlobalAnsi(exchangeAddress);
					Marshal.WriteInt64(new IntPtr(adrList.ToInt32() + 8), bin.ToInt32());

					Marshal.WriteInt32(resolvedMembers, 1);
					Marshal.WriteInt32(new IntPtr(resolvedMembers.ToInt32() + 4), 0);
					Marshal.WriteInt32(new IntPtr(resolvedMembers.ToInt32() + 8), 1);
					Marshal.WriteInt32(new IntPtr(resolvedMembers.ToInt32() + 12), adrList.ToInt32());

					try
					{
						// ResolveName works on the resolvedMembers block in place. The loop below
						// reads the entry count from offset 8 and the array address from offset 12
						// of that same block.
						int result = addrBook.ResolveName(0, 8u, null, resolvedMembers);
						if (result == 0)
						{
							MAPI.SPropValue entryResult;
							entryResult = new MAPI.SPropValue();

							int members = Marshal.ReadInt32(new IntPtr(resolvedMembers.ToInt32() + 8));
							IntPtr member = new IntPtr(Marshal.ReadInt32(new IntPtr(resolvedMembers.ToInt32() + 12)));
							for (int i = 0; i < members; i++)
							{
								// Entries are read as 16-byte records, so entry i starts at member
								// + 16 * i.
								entryResult = (MAPI.SPropValue)Marshal.PtrToStructure(new IntPtr(member.ToInt32() + 16 * i),
									typeof(MAPI.SPropValue));

								// For the matching tag, the 64-bit Value is split in two. The low
								// 32 bits go to OpenEntry as a byte count and the high 32 bits as
								// the data address. For example, Value 0x0012345600000018 gives 24
								// bytes at 0x00123456.
								if (entryResult.ulPropTag == 0x0FFF0102u)
								{
									IntPtr PR_EMAIL_ADDRESS = System.IntPtr.Zero;
									IntPtr PR_SMTP_ADDRESS = System.IntPtr.Zero;
									uint nObjType = 0;
									uint lowInt = (uint)(entryResult.Value & 0xffffffff);
									IntPtr hiPart = new IntPtr((int)(entryResult.Value >> 32));

									if (addrBook.OpenEntry(lowInt, hiPart, IntPtr.Zero, 0, out nObjType, out PR_EMAIL_ADDRESS) == 0)
									{
										try
										{
											// This property is read as a list of strings. The low
											// 32 bits of Value give the entry count, and the high
											// 32 bits give the address of an array of 4-byte
											// string pointers.
											if (MAPI.HrGetOneProp(PR_EMAIL_ADDRESS, 0x800F101Eu, out PR_SMTP_ADDRESS) == 0)
											{
												IntPtr pProp = System.IntPtr.Zero;
												MAPI.SPropValue PropEmail = (MAPI.SPropValue)Marshal.PtrToStructure(PR_SMTP_ADDRESS, typeof(MAPI.SPropValue));
												int attributeCount = (int)(PropEmail.Value & 0xffffffff);
												IntPtr startLocation = new IntPtr((int)(PropEmail.Value >> 32));
												for (int j = 0; j < attributeCount; j++)
												{
													pProp = new IntPtr(Marshal.ReadInt32(new IntPtr(startLocation.ToInt32() + 4 * j)));
													sSMTPAddress = Marshal.PtrToStringAnsi(pProp);
													// The first string starting with "SMTP:" loses those
													// five characters and ends the loop, so "SMTP:x"
													// yields "x". If no string matches, sSMTPAddress
													// keeps the last string read, unstripped.
													if (sSMTPAddress.IndexOf("SMTP:") == 0)
													{
														sSMTPAddress = sSMTPAddress.Substring(5, sSMTPAddress.Length - 5);
														break;
													}
												}
											}
										}
										finally
										{
											// Frees the property buffer and releases the opened
											// entry even when reading fails.
											if (PR_SMTP_ADDRESS != System.IntPtr.Zero) MAPI.MAPIFreeBuffer(PR_SMTP_ADDRESS);
											if (PR_EMAIL_ADDRESS != System.IntPtr.Zero) Marshal.Release(PR_EMAIL_ADDRESS);
										}
									}
								}
							}
						}
					}
					finally
					{
						// Frees all three hand-allocated blocks whether or not the name resolved.
						Marshal.FreeHGlobal(bin);
						Marshal.FreeHGlobal(adrList);
						Marshal.FreeHGlobal(resolvedMembers);
					}
				}
				finally
				{
					// GetAddrBook does not release the wrapper it returns, so it is released here.
					Marshal.ReleaseComObject(addrBook);
				}
			}
			return sSMTPAddress;
		}

		/// <summary>
		/// Initializes MAPI, logs on with flags 40 and, if no session comes back, again with 98,
		/// then opens the address book. Returns null when any step fails, and throws
		/// ApplicationException only when MAPIInitialize fails.
		/// </summary>
		public static MAPI.IAddrBook GetAddrBook()
		{
			long result = MAPI.MAPIInitialize(IntPtr.Zero);
			if (result == 0)
			{
				IntPtr session = System.IntPtr.Zero;

				MAPI.MAPILogonEx(0, null, null, 40u, out session);

				if (session == System.IntPtr.Zero)
				{
					MAPI.MAPILogonEx(0, null, null, 98u, out session);
				}

				if (session != System.IntPtr.Zero)
				{
					try
					{
						// A wrapper made by GetObjectForIUnknown keeps its own reference. That is
						// why the raw pointers are released in the finally blocks even on the path
						// that returns a wrapper.
						object hmpsession = Marshal.GetObjectForIUnknown(session);
						if (hmpsession != null)
						{
							try
							{
								MAPI.IMAPISession mpsession = hmpsession as MAPI.IMAPISession;
								if (mpsession != null)
								{
									IntPtr pAddrBook = System.IntPtr.Zero;
									mpsession.OpenAddressBook(0, System.IntPtr.Zero, 1, out pAddrBook);
									if (pAddrBook != System.IntPtr.Zero)
									{
										try
										{
											object addrBook = Marshal.GetObjectForIUnknown(pAddrBook);
											if (addrBook != null)
											{
												return addrBook as MAPI.IAddrBook;
											}
										}
										finally
										{
											Marshal.Release(pAddrBook);
										}
									}
								}
							}
							finally
							{
								Marshal.ReleaseComObject(hmpsession);
							}
						}
					}
					finally
					{
						Marshal.Release(session);
					}
				}
			}
			else throw new ApplicationException("MAPI can not be initialized.");
			return null;
		}

		#region Get MAPI Properties
		/// <summary>
		/// Returns an empty string for a null object, a failed interface query or a property that
		/// HrGetOneProp left unset. Only the output pointer is checked, not the HrGetOneProp result
		/// code.
		/// </summary>
		public static string GetMAPIProp(object oMAPIObject, uint uiPropertyTag)
		{
			if (oMAPIObject == null)
				return "";

			string mapiPropertyVal = "";
			IntPtr mapiProp = System.IntPtr.Zero;
			IntPtr lpUnknown = System.IntPtr.Zero;
			IntPtr lpMapiProp = System.IntPtr.Zero;

			try
			{
				MAPI.MAPIInitialize(System.IntPtr.Zero);

				lpUnknown = Marshal.GetIUnknownForObject(oMAPIObject);

				Guid gPropertyPointer = new Guid("00020303-0000-0000-C000-000000000046");
				// The property read goes through the interface pointer this query returns rather
				// than the IUnknown. A nonzero result returns an empty string, and the finally
				// block still releases lpUnknown.
				if (Marshal.QueryInterface(lpUnknown, ref gPropertyPointer, out lpMapiProp) != 0)
					return "";

				try
				{
					MAPI.HrGetOneProp(lpMapiProp, uiPropertyTag, out mapiProp);

					if (mapiProp == System.IntPtr.Zero)
						return "";

					MAPI.SPropValue mapiPropVal = (MAPI.SPropValue)Marshal.PtrToStructure(mapiProp, typeof(MAPI.SPropValue));
					mapiPropertyVal = Marshal.PtrToStringAnsi(new System.IntPtr(mapiPropVal.Value));
				}
				catch (Exception ex)
				{
					throw ex;

				}

			}
			finally
			{
				// Releases in reverse order of acquisition. The early returns above also pass
				// through here.
				if (mapiProp != System.IntPtr.Zero)
					MAPI.MAPIFreeBuffer(mapiProp);
				if (lpMapiProp != System.IntPtr.Zero)
					Marshal.Release(lpMapiProp);
				if (lpUnknown != System.IntPtr.Zero)
					Marshal.Release(lpUnknown);
			}
			return mapiPropertyVal;
		}

		/// <summary>
		/// Works like GetMAPIProp, but returns false for a null object, a failed query or a missing
		/// property.
		/// </summary>
		public static bool GetBoolMAPIProp(object oMAPIObject, uint uiPropertyTag)
		{
			if (oMAPIObject == null)
				return false;

			bool mapiPropertyVal = false;
			IntPtr mapiProp = System.IntPtr.Zero;
			IntPtr lpUnknown = System.IntPtr.Zero;
			IntPtr lpMapiProp = System.IntPtr.Zero;

			try
			{
				MAPI.MAPIInitialize(System.IntPtr.Zero);

				lpUnknown = Marshal.GetIUnknownForObject(oMAPIObject);

				Guid gPropertyPointer = new Guid("00020303-0000-0000-C000-000000000046");
				if (Marshal.QueryInterface(lpUnknown, ref gPropertyPointer, out lpMapiProp) != 0)
					return false;
				try
				{
					MAPI.HrGetOneProp(lpMapiProp, uiPropertyTag, out mapiProp);

					if (mapiProp == System.IntPtr.Zero)
						return false;

					MAPI.SPropValue mapiPropVal = (MAPI.SPropValue)Marshal.PtrToStructure(mapiProp, typeof(MAPI.SPropValue));

					// A zero value maps to false and any nonzero value to true.
					if (mapiPropVal.Value == 0)
					{
						mapiPropertyVal = false;
					}
					else
					{
						mapiPropertyVal = true;
					}
				}
				catch (Exception ex)
				{
					throw ex;

				}

			}
			finally
			{
				if (mapiProp != System.IntPtr.Zero)
					MAPI.MAPIFreeBuffer(mapiProp);
				if (lpMapiProp != System.IntPtr.Zero)
					Marshal.Release(lpMapiProp);
				if (lpUnknown != System.IntPtr.Zero)
					Marshal.Release(lpUnknown);
			}
			return mapiPropertyVal;
		}
		#endregion
	}
}
