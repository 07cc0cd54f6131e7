using System.Runtime.CompilerServices;

namespace ATITunerEditor.Core
{
	/// <summary>
	/// The registry key paths, below HKEY_CURRENT_USER, that the program reads and writes.
	/// Held in memory only: changes last for the rest of the run.
	/// </summary>
	public class Configuration
	{
		private static Configuration instance;

		/// <summary>
		/// Private constructor.
		/// </summary>
		private Configuration() {}

		/// <summary>
		/// This is a singleton, so there's only one instance of the
		/// Configuration per application.
		/// </summary>
		public static Configuration Instance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { if (instance == null) instance = new Configuration(); return instance; }
		}

		public string TunerKey { get; set; } = @"Software\ATI Technologies\Multimedia\TVTuner\Channels";

		public string FrequenciesAcceptedKey { get; set; } = @"Software\ATI Technologies\Multimedia\TVTuner\FrequenciesAccepted";

		public string FrequenciesRejectedKey { get; set; } = @"Software\ATI Technologies\Multimedia\TVTuner\FrequenciesRejected";
	}
}
