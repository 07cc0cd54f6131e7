namespace ATITunerEditor.Core
{
	/// <summary>
	/// One channel of the tuner's list, as the grid shows it.
	/// </summary>
	public class Channel
	{
		public int Number { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Frequency in MHz.
		/// </summary>
		public double Frequency { get; set; }

		public bool InFavorite { get; set; }

		public bool InVisualSelection { get; set; }
	}
}
