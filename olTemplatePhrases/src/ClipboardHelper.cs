/*
 * Saves, restores and writes the Windows clipboard through raw Win32 calls. Every public method
 * takes the same static lock, gives up when another window has the clipboard open or when
 * OpenClipboard fails, and closes the clipboard in finally only if it opened it. SaveClipboard
 * copies the global memory of each enumerated format into DataClip byte arrays. RestoreClipboard
 * empties the clipboard and writes those buffers back as new moveable global blocks.
 * SetClipboardData replaces the contents with Unicode text and RTF. Failures are logged through
 * AddinManager.Logger and reported as null or false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public class ClipboardHelper
    {
        /// <summary>
        /// This lock serializes the three public methods only inside this process; other processes
        /// are detected through GetOpenClipboardWindow instead.
        /// </summary>
        private static readonly object lockedObject = new object();
        /// <summary>
        /// EmptyClipboard only works while the clipboard is open, so callers use it only after
        /// OpenClipboard has succeeded; callers ignore its result.
        /// </summary>
        private static bool emptyClipboard()
        {
            return Win32ClipboardAPI.EmptyClipboard();
        }

        /// <summary>
        /// Returns null when the clipboard is busy, when it cannot be opened or when an exception
        /// occurs, and an empty collection when no format qualifies.
        /// </summary>
        public static ReadOnlyCollection<DataClip> SaveClipboard()
        {
            lock (lockedObject)
            {

            bool clipboardOpen = false;
            AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard start " + getClipboardOwner());
           
                List<DataClip> clipData = new List<DataClip>();
                try
                {
                    try
                    {
                        // Returning here passes through the finally block, which logs the close
                        // message but does not close the clipboard, because clipboardOpen is still
                        // false.
                        if (Win32ClipboardAPI.GetOpenClipboardWindow() != IntPtr.Zero) // Clipboard is in open state
                            return null;
                    }
                    catch
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard.GetOpenClipboardWindow exception !!!!!");
                        return null;
                    }
                    try
                    {
                    if (!Win32ClipboardAPI.OpenClipboard(IntPtr.Zero)) // Clipboard could not beopen
                        return null;
                    }
                    catch
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard.OpenClipboard exception !!!!!");
                        return null;
                    }
                    // Set only after a successful open, so the finally block closes the clipboard
                    // exactly once.
                    clipboardOpen = true;
                    AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard OpenClipboard");
                    uint format = 0u;
                    // Starting from 0, EnumClipboardFormats returns the first format, and each
                    // later call passes the previous one; 0 ends the loop.
                    while ((format = Win32ClipboardAPI.EnumClipboardFormats(format)) != 0u)
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard (format number =" + format.ToString() + ") ");
                        // add known format to avoid CF_OWNERDISPLAY 0x0080u   CF_DSPMETAFILEPICT 0x0083u (System.InvalidOperationException: Invalid state, out paramater is null, caller must call IClipboardFormatHandler.Read first. at Interop.AdxTPOLoader.IAdxOptPIO.GetEnhMetaFile(UInt32 clipFormat)
                        string dbFormatName = "0";
                        if (format != 2 // (Metafile picture (MM prefix)	2) - deprecated
                            && format != 3 //(Windows Metafile Format, only applicable for windows API but not alow write with .net compact framework) - deprecated
                            &&  format != 14 ) //(enhanced Metafile (EMF) handle, winGDI)
                        
                        {
                            // Only formats above 14 get a name lookup, and a format with no
                            // registered name keeps "0"; for example format 13 is saved as "0",
                            // while a registered format is saved under its name.
                            if ( format > 14)
                            {
                                StringBuilder formatName = new StringBuilder(1000);
                                if (Win32ClipboardAPI.GetClipboardFormatName(format, formatName, formatName.Capacity) > 0)
                                {
                                    dbFormatName = formatName.ToString();
                                    if (dbFormatName == "Photoshop Paste in Place")
                                    {
                                        continue;
                                    }

                                }
                            }

                            AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard (format =" + dbFormatName.ToString() + ") ");
                            // The handle belongs to the clipboard, so its bytes are copied into a
                            // managed array, which outlives later emptying of the clipboard.
                            IntPtr ptr = Win32ClipboardAPI.GetClipboardData(format);
                            if (ptr != IntPtr.Zero)
                            {
                                // GlobalSize reports the allocated block size, which can be larger
                                // than the data, so the whole block is saved.
                                UIntPtr size = Win32MemoryAPI.GlobalSize(ptr);
                                IntPtr gmem = Win32MemoryAPI.GlobalLock(ptr);
                                // Blocks that report a size of zero are logged and not saved.
                                if ((int)size.ToUInt32() > 0)
                                {
                                    byte[] buf = new byte[(int)size.ToUInt32()];
                                    // This count comes from the same size and equals buf.Length,
                                    // so Marshal.Copy fills the whole buffer.
                                    Int32 size32int = Convert.ToInt32(size.ToString());
                                    Marshal.Copy(gmem, buf, 0, size32int);
                                    Win32MemoryAPI.GlobalUnlock(ptr);

                                    DataClip clip = new DataClip(format, dbFormatName, buf);
                                    clip.FormatName = dbFormatName;
                                    clipData.Add(clip);
                                }
                                else
                                {
                                    AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard new byte[0]");
                                }
                            }
                        
                        }
                    }

                    ReadOnlyCollection<DataClip> clipboardData = new ReadOnlyCollection<DataClip>(clipData);
                    return clipboardData;

                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("ClipboardHelper.SaveClipboard: ", ex);
                }
                finally
                {
                    AddinManager.Logger.AddMessage("ClipboardHelper.SaveClipboard CloseClipboard()");
                    if (clipboardOpen)
                        Win32ClipboardAPI.CloseClipboard();
                }
                // Reached only after an exception, because every other path returns inside the try
                // block.
                return null;
            }  // lockedObject
        }

        /// <summary>
        /// Expects a collection from SaveClipboard and writes its formats back in saved order. A
        /// null collection throws in the foreach after the clipboard has already been emptied, and
        /// that throw is caught and reported as false.
        /// </summary>
        public static bool RestoreClipboard(ReadOnlyCollection<DataClip> clipData)
        {
            lock (lockedObject)
            {
                bool clipboardOpen = false;
                try
                {

                    AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard start");
                    try
                    {
                        if (Win32ClipboardAPI.GetOpenClipboardWindow() != IntPtr.Zero) // Clipboard is in open state
                            return false;
                    }
                    catch
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard.GetOpenClipboardWindow exception !!!!!");
                        return false;
                    }
                    try
                    {
                        if (!Win32ClipboardAPI.OpenClipboard(IntPtr.Zero)) // Clipboard could not beopen
                            return false;
                    }
                    catch
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard.OpenClipboard exception !!!!!");
                        return false;
                    }
                    clipboardOpen = true;
                    // Emptying first leaves only the restored formats on the clipboard.
                    emptyClipboard();
                    foreach (DataClip clip in clipData)
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard Format = " + clip.Format + " FormatName = " + clip.FormatName + " Size = " + clip.Size.ToString());

                        // A zero-filled moveable block of the saved size is allocated; for a clip
                        // of size 0, nothing is copied into it.
                        IntPtr gmem = Win32MemoryAPI.GlobalAlloc(0x0042/*GMEM_MOVEABLE 0x0002 | GMEM_ZEROINIT 0x0040*/, clip.Size);
                        IntPtr lptr = Win32MemoryAPI.GlobalLock(gmem);
                        if ((int)clip.Size.ToUInt32() > 0) Marshal.Copy(clip.Buffer, 0, lptr, clip.Buffer.GetLength(0));
                        
                        Win32MemoryAPI.GlobalUnlock(gmem);
                        // Once handed to SetClipboardData, the block is owned by the system, so it
                        // is not freed here; the return value is not checked.
                        Win32ClipboardAPI.SetClipboardData(clip.Format, gmem);
                        AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard SetClipboardData() ok");
                    }
                    AddinManager.Logger.AddMessage("ClipboardHelper.RestoreClipboard ok");
                    return true;

                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("ClipboardHelper.RestoreClipboard: ", ex);
                }
                finally
                {
                    if (clipboardOpen)
                        Win32ClipboardAPI.CloseClipboard();
                }
                return false;

            } // lockedObject
        }

        /// <summary>
        /// Copies the raw UTF-16 code units, two bytes per character, so "ab" becomes 4 bytes.
        /// </summary>
        private static byte[] getBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Returns the window class name of the clipboard owner, or an empty string when there is
        /// no owner.
        /// </summary>
        private static string getClipboardOwner()
        {
            StringBuilder lpszClassName = new StringBuilder(256);
            IntPtr ownerWindow = Win32ClipboardAPI.GetClipboardOwner();
            if (ownerWindow != IntPtr.Zero)
            {
                Win32ClipboardAPI.GetClassName(ownerWindow, lpszClassName, lpszClassName.Capacity);
            }
            return lpszClassName.ToString();
        }

        /// <summary>
        /// Writes text as CF_UNICODETEXT and rtfText under the registered "Rich Text Format" id. It
        /// returns true once it reaches the end, even if the system rejects a format, and false
        /// when the clipboard is busy, cannot be opened or an exception occurs.
        /// </summary>
        public static bool SetClipboardData(string text, string rtfText)
        {
            lock (lockedObject)
            {


            bool clipboardOpen = false;

                AddinManager.Logger.AddMessage("ClipboardHelper.SetClipboardData start " + getClipboardOwner());

            
            IntPtr unicodeText = IntPtr.Zero;
            IntPtr ansiText = IntPtr.Zero;
            try
            {
                  try
                    {
                        if (Win32ClipboardAPI.GetOpenClipboardWindow() != IntPtr.Zero) // Clipboard is in open state
                            return false;
                    }
                    catch
                    {
                        AddinManager.Logger.AddMessage("ClipboardHelper.SetClipboardData.GetOpenClipboardWindow exception !!!!!");
                        return false;
                    }
                    try{
                    if (!Win32ClipboardAPI.OpenClipboard(IntPtr.Zero))// Clipboard could not beopen
                        return false;
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("ClipboardHelper.SetClipboardData OpenClipboard", ex);
                        return false;
                    }
                    // With empty text the RTF is dropped too, so the clipboard is only emptied;
                    // example: text "" gives unicodeSize 2 and rtfSize 1, nothing is copied, and
                    // finally frees both blocks.
                    if (string.IsNullOrEmpty(text))
                        rtfText = "";
                    clipboardOpen = true;
                    AddinManager.Logger.AddMessage("ClipboardHelper.SetClipboardData EmptyClipboard()");
                    emptyClipboard();
                    // Both sizes include the terminator; for example "Hi" gives (2+1)*2 = 6 bytes,
                    // and an RTF string of 7 characters gives 8 bytes.
                    uint unicodeSize = (uint)((text.Length + 1) * sizeof(char));
                    uint rtfSize = (uint)(rtfText.Length + 1);

                    IntPtr g_unicodeText = Win32MemoryAPI.GlobalAlloc(0x0042/*GMEM_MOVEABLE 0x0002 | GMEM_ZEROINIT 0x0040*/, new UIntPtr(unicodeSize));
                    IntPtr g_rtfText = Win32MemoryAPI.GlobalAlloc(0x0042/*GMEM_MOVEABLE 0x0002 | GMEM_ZEROINIT 0x0040*/, new UIntPtr(rtfSize));
                    try
                    {
                        // These are temporary null-terminated unmanaged copies of the strings,
                        // released with FreeHGlobal in the inner finally block.
                        if (!string.IsNullOrEmpty(text))
                            unicodeText = Marshal.StringToHGlobalUni(text);
                        if (!string.IsNullOrEmpty(rtfText))
                            ansiText = Marshal.StringToHGlobalAnsi(rtfText);
                        if (unicodeText != IntPtr.Zero)
                        {
                            IntPtr lptrText = Win32MemoryAPI.GlobalLock(g_unicodeText);
                            try
                            {
                                Win32MemoryAPI.CopyMemory(lptrText, unicodeText, unicodeSize);
                            }
                            finally
                            {
                                Win32MemoryAPI.GlobalUnlock(g_unicodeText);
                            }
                            // On success the system owns the block, so the local handle is zeroed
                            // to stop finally from freeing it; on failure finally frees it.
                            if (Win32ClipboardAPI.SetClipboardData(13u/*CF_UNICODETEXT*/, g_unicodeText) != IntPtr.Zero)
                                g_unicodeText = IntPtr.Zero;
                        }
                        if (ansiText != IntPtr.Zero)
                        {
                            IntPtr lptrText2 = Win32MemoryAPI.GlobalLock(g_rtfText);
                            try
                            {
                                Win32MemoryAPI.CopyMemory(lptrText2, ansiText, rtfSize);
                            }
                            finally
                            {
                                Win32MemoryAPI.GlobalUnlock(g_rtfText);
                            }
                            // RegisterClipboardFormat returns the same id for the same name every
                            // time, so readers that look up "Rich Text Format" find this data.
                            if (Win32ClipboardAPI.SetClipboardData(Win32ClipboardAPI.RegisterClipboardFormat("Rich Text Format"), g_rtfText) != IntPtr.Zero)
                                g_rtfText = IntPtr.Zero;
                        }
                    }
                    finally
                    {
                        // Frees the temporary strings and any clipboard block that was not handed
                        // to the system.
                        if (unicodeText != IntPtr.Zero)
                            Marshal.FreeHGlobal(unicodeText);
                        if (ansiText != IntPtr.Zero)
                            Marshal.FreeHGlobal(ansiText);
                        if (g_unicodeText != IntPtr.Zero)
                            Win32MemoryAPI.GlobalFree(g_unicodeText);
                        if (g_rtfText != IntPtr.Zero)
                            Win32MemoryAPI.GlobalFree(g_rtfText);
                    }
                    AddinManager.Logger.AddMessage("ClipboardHelper.SetClipboardData ok");
                    return true;

                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("ClipboardHelper.SetClipboardData:", ex);
                }
                finally
                {
                   
                    if (clipboardOpen)
                        Win32ClipboardAPI.CloseClipboard();
                }
                return false;
            } // lockedObject
        }


    }//end of ClipboardHelper
}
