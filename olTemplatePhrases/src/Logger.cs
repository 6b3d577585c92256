/*
 * Keeps an in-memory diagnostic log in one shared InfoLog, reached through the Logger members,
 * which forward each call to it. Entries go into three lists: system info without duplicates, full
 * exception records, and a capped message log that keeps the newest line first. Each message line
 * carries the time, the managed thread id and the current indent, and adding one can also rewrite
 * the default log file. GetMessages joins the three lists into one report, which Save writes to a
 * file and ShowMessages shows in a modal window with a Save as menu.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace olTemplatePhrases
{
	/// <summary>
	/// Facade over one shared InfoLog kept for the life of the process; every call forwards to it.
	/// </summary>
	internal partial class Logger
	{
		/// <summary>
		/// Created when Logger is first used, with a cap of 10000 message lines;
		/// SetCountLastMessages can change the cap later.
		/// </summary>
		private static InfoLog _infoLog = new InfoLog(10000);

		internal static void AddException(String mes, String detailedInfo)
		{
			_infoLog.AddException(mes, detailedInfo);
		}
		internal static void AddSystemInfo(String info)
		{
			_infoLog.AddSystemInfo(info);
		}
		internal void AddMessage(String mes)
		{
			_infoLog.AddMessage(mes);
		}
		internal static void AddWarning(String mes)
		{
			_infoLog.AddWarning(mes);
		}
		internal static void AddIndent()
		{
			_infoLog.AddIndent();
		}
		internal static void RemoveIndent()
		{
			_infoLog.RemoveIndent();
		}
		internal static void SetCountLastMessages(Int32 count)
		{
			_infoLog.SetCountLastMessages(count);
		}
		internal static String GetMessages()
		{
			return _infoLog.GetMessages();
		}
		internal static void ShowMessages(string caption)
		{
			_infoLog.ShowMessages(caption);
		}
		internal static void ClearMessages()
		{
			_infoLog.ClearMessages();
		}
		internal static void Save(String fileName)
		{
			_infoLog.Save(fileName);
		}
		internal static Boolean SaveLogToFilebyDefaultAfterAddingEachMessage
		{
			get { return _infoLog.SaveLogToFileByDefaultAfterAddingEachMessage; }
			set { _infoLog.SaveLogToFileByDefaultAfterAddingEachMessage = value;}
		}
		internal static String LogFileByDefault
		{
			get { return _infoLog.LogFileByDefault; }
			set { _infoLog.LogFileByDefault = value; }
		}

		protected class InfoLog : IDisposable
		{
			static String _additionalVersionIdentifier = "";

		  private Int32 _countLastMessages;
			private Int32 _indentCount;
		  /// <summary>
		  /// Repeated once per indent level before a message, so two levels give "----".
		  /// </summary>
		  private  String _indent = "--";
		  /// <summary>
		  /// Prefix for the four framing lines that an exception adds to the message log.
		  /// </summary>
		  private  String _exceptionPrefix = " | ";
		  private Boolean _saveLogToFileByDefaultAfterAddingEachMessage = false;
		  private String _logFileByDefault = @"C:\ADXXOlLog.txt";
		  private Boolean _saveLogToFileByDefaultWhenManagerIsDisposed = false;

			/// <summary>
			/// Newest first: InternalAddMessage inserts at index 0, so trimming from the end drops
			/// the oldest lines.
			/// </summary>
			private List<String> _messages = new List<String>();
			private List<String> _systemInfo = new List<String>();
			private List<String> _exceptions = new List<String>();

			/// <summary>
			/// Sets the cap before anything is logged and records the version identifier as the
			/// first system info entry.
			/// </summary>
			internal InfoLog(Int32 countLastMessages)
			{
				this._countLastMessages = countLastMessages;
				this.AddSystemInfo("AdditionalVersionIdentifier: " + Logger.InfoLog._additionalVersionIdentifier);
			}
			/// <summary>
			/// Trims from the end, where the oldest lines sit; with a cap of 3 and 5 lines, the
			/// last two are removed. A cap of zero or less empties the list.
			/// </summary>
			private void PutToRightsCountLastMessages()
			{
				while ( _messages.Count > _countLastMessages )
				{
					_messages.RemoveAt(_messages.Count - 1);
				}
			}
			private void InternalAddMessage(String mes)
			{
				// Locks the list so that concurrent threads do not interleave the insert, the trim
				// and the optional save.
				lock (_messages)
				{
			  // With a cap of zero or less the message is dropped rather than stored.
			  if (_countLastMessages > 0)
			  {
			  String indent = String.Empty;
			  for (Int32 i = 1; i <= _indentCount; i++) indent += _indent;
			  
				_messages.Insert(0, DateTime.Now.ToString() + "\t" + Thread.CurrentThread.ManagedThreadId.ToString() + "\t" + indent + mes);
					PutToRightsCountLastMessages();
					// Rewrites the whole default file, with all three sections, after every line
					// while the lock is held.
					if (_saveLogToFileByDefaultAfterAddingEachMessage) Save(_logFileByDefault);
				}
				}
			}
			/// <summary>
			/// The detailed info goes only to Trace and the exception list; the message log gets
			/// just the time and the message, framed by two bare prefix lines.
			/// </summary>
			public void AddException(String mes, String detailedInfo)
			{
				Trace.WriteLine(mes + ": " + detailedInfo);

				String tm = DateTime.Now.ToString();
				_exceptions.Add(mes + System.Environment.NewLine + "Exception time: " + tm + System.Environment.NewLine + detailedInfo + System.Environment.NewLine);
				this.InternalAddMessage(_exceptionPrefix);
				this.InternalAddMessage(_exceptionPrefix + "Exception time: " + tm);
				this.InternalAddMessage(_exceptionPrefix + mes);
				this.InternalAddMessage(_exceptionPrefix);
			}
			/// <summary>
			/// Adds the string only if an equal one is not already present, so repeated calls with
			/// the same info keep one entry.
			/// </summary>
			public void AddSystemInfo(String info)
			{
				if (_systemInfo.IndexOf(info) == -1) _systemInfo.Add(info);
			}
			public void AddMessage(String mes)
			{
				this.InternalAddMessage(mes);
			}
			public void AddWarning(String mes)
			{
				this.InternalAddMessage("*!* " + mes);
			}
			public void AddIndent()
			{
				this._indentCount++;
			}
			public void RemoveIndent()
			{
				// Clamps at zero, so extra RemoveIndent calls cannot leave a negative level.
				this._indentCount = Math.Max(this._indentCount - 1, 0);
			}
			/// <summary>
			/// Trims at once, so lowering the cap discards the oldest lines already stored.
			/// </summary>
			public void SetCountLastMessages(Int32 count)
			{
				this._countLastMessages = count;
				this.PutToRightsCountLastMessages();
			}
			/// <summary>
			/// Builds the report in a fixed order: system info, then exceptions oldest first, then
			/// the log newest first, each under a heading and an underline.
			/// </summary>
			public String GetMessages()
			{
				String messages = string.Empty;

				String systeminfo = string.Empty;
				for (Int32 i = 0; i < _systemInfo.Count; i++)
				{
					systeminfo = systeminfo + System.Environment.NewLine + _systemInfo[i];
				}
				messages = messages + System.Environment.NewLine +
						"System Info:" + System.Environment.NewLine +
						"===========" + System.Environment.NewLine +
						systeminfo;

				String ex = string.Empty;
				for (Int32 i = 0; i < _exceptions.Count; i++)
				{
					ex = ex + System.Environment.NewLine + _exceptions[i];
				}
				messages = messages + System.Environment.NewLine +
						"Exceptions:" + System.Environment.NewLine +
						"===========" + System.Environment.NewLine +
						ex;

				String log = string.Empty;
				for (Int32 i = 0; i < _messages.Count; i++)
				{
					log = log + System.Environment.NewLine + _messages[i];
				}
				messages = messages + System.Environment.NewLine +
						"Log:" + System.Environment.NewLine +
						"===========" + System.Environment.NewLine +
						log;

				return messages;
			}
			/// <summary>
			/// Handler for the Save as menu item of ShowMessages; it saves a fresh GetMessages
			/// report, not the contents of the text box.
			/// </summary>
			private void SaveAs_Click(object sender, System.EventArgs e)
			{
				System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
				dlg.Filter = "Text files (*.txt)|*.txt";
				dlg.DefaultExt = "txt";
				dlg.InitialDirectory = "c:\\";
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Save(dlg.FileName);
				}
				if (dlg != null) { dlg.Dispose (); dlg = null; }
			}
			/// <summary>
			/// Fills the text box once with the report as it stands when the window opens, then
			/// blocks until the window is closed and disposes it.
			/// </summary>
			public void ShowMessages(string caption)
			{
				System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
				System.Windows.Forms.MainMenu menu = new System.Windows.Forms.MainMenu();
				System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem();
				System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
				frm.SuspendLayout();
				frm.Text = caption;
				frm.Menu = menu;
				menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {item});
				item.Text = "Save as ...";
				item.Click += new System.EventHandler(SaveAs_Click);
				tb.Multiline = true;
				tb.AcceptsReturn = true;
				tb.Dock = System.Windows.Forms.DockStyle.Fill;
				tb.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				frm.Controls.Add(tb);
				tb.Text = this.GetMessages();
				frm.ResumeLayout(false);
				frm.PerformLayout();
				frm.ShowDialog();
				if (frm != null) { frm.Dispose (); frm = null; }
			}
			public void ClearMessages()
			{
				this._messages.Clear();
			}
			/// <summary>
			/// Creates the folder if it is missing and overwrites any existing file; on a write
			/// failure it closes whatever streams were opened and rethrows.
			/// </summary>
			public void Save(String fileName)
			{
				FileStream fs = null;
				StreamWriter sw = null;
				String _fileFolder = Path.GetDirectoryName(fileName);
				if (!Directory.Exists(_fileFolder)) Directory.CreateDirectory(_fileFolder);
				try
				{
					fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
					sw = new StreamWriter(fs);
					sw.WriteLine(this.GetMessages());
					sw.Close();
					fs.Close();
				}
				catch (Exception Ex)
				{
					if (sw != null) sw.Close();
					if (fs != null) fs.Close();
					throw (Ex);
				}
			}
			/// <summary>
			/// Nulls all three lists, so later logging or reporting calls on this instance throw a
			/// NullReferenceException.
			/// </summary>
			public void Dispose()
			{
				this._messages.Clear();
				this._messages = null;
				this._systemInfo.Clear();
				this._systemInfo = null;
				this._exceptions.Clear();
				this._exceptions = null;
			}
			public Boolean SaveLogToFileByDefaultAfterAddingEachMessage
			{
				get { return this._saveLogToFileByDefaultAfterAddingEachMessage; }
				set { this._saveLogToFileByDefaultAfterAddingEachMessage = value; }
			}
			public Boolean SaveLogToFileByDefaultWhenManagerIsDisposed
			{
				get { return this._saveLogToFileByDefaultWhenManagerIsDisposed; }
				set { this._saveLogToFileByDefaultWhenManagerIsDisposed = value; }
			}
			public String LogFileByDefault
			{
				get { return this._logFileByDefault; }
				set { this._logFileByDefault = value; }
			}
		}
	}
}
