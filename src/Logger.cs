using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ATITunerEditor.UI
{
	/// <summary>
	/// Logging is done synchronized.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// Created on first access through Instance; Destroy sets it back to null so the next
		/// access builds a new Logger.
		/// </summary>
		private static Logger instance;
		private StreamWriter logStream;
		private static string logFile = "Log.txt";

		/// <summary>
		/// Private constructor.
		/// </summary>
		private Logger() { Init();	}

		/// <summary>
		/// This is a singleton, so there's only one instance of the
		/// Logger per application.
		/// </summary>
		public static Logger Instance
		{
			// Synchronized, so two threads reading a null instance cannot each create a Logger and
			// open the file twice.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { if (instance == null) instance = new Logger(); return instance; }
		}

		/// <summary>
		/// Initializes the Logger.
		/// </summary>
		private void Init()
		{
			// Opens in append mode, so earlier runs stay in the file. If opening fails, logStream
			// stays null and AddMessage swallows every write.
			try { logStream = new StreamWriter(logFile, true); }
			catch {}
		}

		/// <summary>
		/// Call this before your application exits. This is recommended
		/// because it will take some time for the Garbage Collector to
		/// collect the stream.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Destroy()
		{
			try { logStream.Close(); }
			catch {}

			// Dropping the singleton makes the next Instance access open a fresh stream. It is done
			// under the lock that the static Instance getter takes, so the getter never returns null.
			lock(typeof(Logger)) instance = null;
		}

		/// <summary>
		/// Gets or sets the name of the log file.
		/// </summary>
		public string LogFile
		{
			get { lock(logFile) { return logFile; } }
			// Closes the current stream and discards the singleton, so later calls go through a
			// newly created Logger.
			set { lock(logFile) { logFile = value; } Destroy(); }
		}

		/// <summary>
		/// Used to add a message with a human readable timestamp.
		/// </summary>
		/// <param name="message">message to add</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddMessage( string message )
		{
			try
			{
				logStream.WriteLine("[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff") + "] " + message);
				// Flushed after every line, so entries reach disk even if Destroy is never called.
				logStream.Flush();
			}
			catch {}
		}

		/// <summary>
		/// Returns the Logger in string representation.
		/// </summary>
		/// <returns>Logger</returns>
		public override String ToString()
		{
			return "Logger[" + LogFile + "]";
		}
	}
}
