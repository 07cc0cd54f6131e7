using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace ATITunerEditor.Core
{
	/// <summary>
	/// Reads and writes the channel list below HKEY_CURRENT_USER. Each call takes its key paths
	/// from Configuration at that moment.
	///
	/// Tuner key: one subkey for each channel, named by its number, holding Name (string),
	/// Frequency (DWORD, kHz), Favorite and VisualSelection (DWORD 1 or 0).
	/// Frequencies keys: one DWORD value for each frequency, named by it in kHz, holding the
	/// channel's number.
	/// </summary>
	public static class RegistryManipulator
	{
		/// <summary>
		/// Returns one Channel for each subkey of the tuner key, in ascending number order. A
		/// channel without a Name value comes back with Name null.
		/// </summary>
		public static IList GetChannels()
		{
			List<Channel> channels = new List<Channel>();

			using (RegistryKey tunerKey = OpenExisting(Configuration.Instance.TunerKey))
				foreach (string number in tunerKey.GetSubKeyNames())
					using (RegistryKey channelKey = tunerKey.OpenSubKey(number))
					{
						Channel channel = new Channel();
						channel.Number				= int.Parse(number, CultureInfo.InvariantCulture);
						channel.Name				= (string) channelKey.GetValue("Name");
						channel.Frequency			= (int) channelKey.GetValue("Frequency", 0) / 1000.0;
						channel.InFavorite			= (int) channelKey.GetValue("Favorite", 0) != 0;
						channel.InVisualSelection	= (int) channelKey.GetValue("VisualSelection", 0) != 0;
						channels.Add(channel);
					}

			channels.Sort((a, b) => a.Number.CompareTo(b.Number));
			return channels;
		}

		/// <summary>
		/// Deletes every channel of the tuner key and, when deleteFrequencies is true, every value
		/// of the accepted and rejected frequencies keys. Missing keys are created.
		/// </summary>
		public static void DeleteChannels(bool deleteFrequencies)
		{
			using (RegistryKey tunerKey = Registry.CurrentUser.CreateSubKey(Configuration.Instance.TunerKey))
				foreach (string number in tunerKey.GetSubKeyNames())
					tunerKey.DeleteSubKeyTree(number);

			if (deleteFrequencies)
			{
				DeleteValues(Configuration.Instance.FrequenciesAcceptedKey);
				DeleteValues(Configuration.Instance.FrequenciesRejectedKey);
			}
		}

		/// <summary>
		/// Creates or overwrites the channel's subkey and records its frequency as accepted.
		/// </summary>
		public static void WriteChannel(Channel channel)
		{
			string number = channel.Number.ToString(CultureInfo.InvariantCulture);
			int kiloHertz = (int) Math.Round(channel.Frequency * 1000);

			using (RegistryKey channelKey = Registry.CurrentUser.CreateSubKey(Configuration.Instance.TunerKey + "\\" + number))
			{
				channelKey.SetValue("Name", channel.Name, RegistryValueKind.String);
				channelKey.SetValue("Frequency", kiloHertz, RegistryValueKind.DWord);
				channelKey.SetValue("Favorite", channel.InFavorite ? 1 : 0, RegistryValueKind.DWord);
				channelKey.SetValue("VisualSelection", channel.InVisualSelection ? 1 : 0, RegistryValueKind.DWord);
			}

			using (RegistryKey acceptedKey = Registry.CurrentUser.CreateSubKey(Configuration.Instance.FrequenciesAcceptedKey))
				acceptedKey.SetValue(kiloHertz.ToString(CultureInfo.InvariantCulture), channel.Number, RegistryValueKind.DWord);
		}

		/// <summary>
		/// Writes the tuner key, the accepted and the rejected frequencies keys, each with its
		/// subkeys, into the three files in regedit's format.
		/// </summary>
		public static void ExportChannels(string pathToTunerReg, string pathToFrequenciesAcceptedReg, string pathToFrequenciesRejectedReg)
		{
			Export(Configuration.Instance.TunerKey, pathToTunerReg);
			Export(Configuration.Instance.FrequenciesAcceptedKey, pathToFrequenciesAcceptedReg);
			Export(Configuration.Instance.FrequenciesRejectedKey, pathToFrequenciesRejectedReg);
		}

		private static RegistryKey OpenExisting(string path)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
			if (key == null)
				throw new InvalidOperationException("The registry key HKEY_CURRENT_USER\\" + path + " does not exist.");
			return key;
		}

		private static void DeleteValues(string path)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
				foreach (string name in key.GetValueNames())
					key.DeleteValue(name);
		}

		private static void Export(string path, string file)
		{
			// regedit writes UTF-16 little-endian with a byte order mark and CR LF line ends.
			using (RegistryKey key = OpenExisting(path))
			using (StreamWriter writer = new StreamWriter(file, false, Encoding.Unicode))
			{
				writer.NewLine = "\r\n";
				writer.WriteLine("Windows Registry Editor Version 5.00");
				writer.WriteLine();
				WriteKey(writer, key, path);
			}
		}

		private static void WriteKey(TextWriter writer, RegistryKey key, string path)
		{
			writer.WriteLine("[HKEY_CURRENT_USER\\" + path + "]");

			// Sorted, so the same registry always gives the same file.
			string[] names = key.GetValueNames();
			Array.Sort(names, StringComparer.OrdinalIgnoreCase);
			foreach (string name in names)
			{
				object value = key.GetValue(name);
				string data;
				if (value is int)
					data = "dword:" + ((int) value).ToString("x8", CultureInfo.InvariantCulture);
				else if (value is string)
					data = Quote((string) value);
				else
					throw new NotSupportedException("The value " + name + " of HKEY_CURRENT_USER\\" + path + " is neither a string nor a DWORD.");
				writer.WriteLine((name.Length == 0 ? "@" : Quote(name)) + "=" + data);
			}
			writer.WriteLine();

			string[] subKeyNames = key.GetSubKeyNames();
			Array.Sort(subKeyNames, StringComparer.OrdinalIgnoreCase);
			foreach (string name in subKeyNames)
				using (RegistryKey subKey = key.OpenSubKey(name))
					WriteKey(writer, subKey, path + "\\" + name);
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}
