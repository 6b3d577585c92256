using System;

namespace olTemplatePhrases
{
	/// <summary>
	/// The add-in's log: one instance (AddinManager.Logger) over the shared InfoLog. While Enabled,
	/// every message rewrites the log file in the given folder.
	/// </summary>
	internal partial class Logger : IDisposable
	{
		/// <summary>
		/// The file is named after the product and lies in the given folder; path ends with a
		/// backslash, as Consts.TemplatesPath does.
		/// </summary>
		internal Logger(string path, string name, string version, bool saveAfterEachMessage, bool saveWhenDisposed)
		{
			_infoLog.LogFileByDefault = path + name + ".log";
			_infoLog.SaveLogToFileByDefaultAfterAddingEachMessage = saveAfterEachMessage;
			_infoLog.SaveLogToFileByDefaultWhenManagerIsDisposed = saveWhenDisposed;
			_infoLog.AddSystemInfo(name + " " + version);
		}

		internal bool Enabled
		{
			get { return _infoLog.SaveLogToFileByDefaultAfterAddingEachMessage; }
			set { _infoLog.SaveLogToFileByDefaultAfterAddingEachMessage = value; }
		}

		internal void AddException(string mes, Exception ex)
		{
			_infoLog.AddException(mes, ex == null ? String.Empty : ex.ToString());
		}

		/// <summary>
		/// Writes the file a last time when either save flag is on; the shared log stays usable.
		/// </summary>
		public void Dispose()
		{
			if (Enabled || _infoLog.SaveLogToFileByDefaultWhenManagerIsDisposed)
				_infoLog.Save(_infoLog.LogFileByDefault);
		}
	}
}
