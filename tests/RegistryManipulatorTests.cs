/*
 * Runs RegistryManipulator against a scratch key under HKEY_CURRENT_USER, with the shared
 * Configuration paths pointed there in the constructor and the key and export folder removed in
 * Dispose. The tests cover number order, replacement on resubmit, the accepted frequencies index,
 * a changed tuner path, missing keys and byte-exact regedit output.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ATITunerEditor.Core;
using Microsoft.Win32;
using Xunit;

namespace ATITunerEditor.Tests
{
	/// <summary>
	/// Calls RegistryManipulator as MainForm does, with Configuration pointed at a scratch key
	/// that is deleted afterwards.
	/// </summary>
	public class RegistryManipulatorTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own scratch root and
		/// export folder.
		/// </summary>
		private readonly string root = @"Software\ATITunerEditor.Tests." + Guid.NewGuid().ToString("N");
		private readonly string exportDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public RegistryManipulatorTests()
		{
			Configuration.Instance.TunerKey = root + @"\Channels";
			Configuration.Instance.FrequenciesAcceptedKey = root + @"\FrequenciesAccepted";
			Configuration.Instance.FrequenciesRejectedKey = root + @"\FrequenciesRejected";
		}

		public void Dispose()
		{
			// With false, no exception is thrown when the root was never created.
			Registry.CurrentUser.DeleteSubKeyTree(root, false);
			if (Directory.Exists(exportDir))
				Directory.Delete(exportDir, true);
		}

		/// <summary>
		/// What MainForm's Submit does: delete, then write each row through one Channel object.
		/// </summary>
		private static void Submit(params object[][] rows)
		{
			// Passing true also empties the accepted values, so a resubmit leaves only the new
			// rows' frequencies.
			RegistryManipulator.DeleteChannels(true);
			// Reusing one object for every row checks that each write depends only on the values
			// at the time of the call.
			Channel channel = new Channel();
			foreach (object[] row in rows)
			{
				channel.Number				= (int)    row[0];
				channel.Name				= (string) row[1];
				channel.Frequency			= (double) row[2];
				channel.InFavorite			= (bool)   row[3];
				channel.InVisualSelection	= (bool)   row[4];
				RegistryManipulator.WriteChannel(channel);
			}
		}

		private static void AssertChannel(object[] expected, object actual)
		{
			Channel channel = (Channel) actual;
			// The boxed values are compared element by element; 471.25 MHz comes back exactly
			// because it is stored as 471250 kHz.
			Assert.Equal(expected, new object[] { channel.Number, channel.Name, channel.Frequency, channel.InFavorite, channel.InVisualSelection });
		}

		[Fact]
		public void SubmitThenPopulateGivesTheChannelsBackInNumberOrder()
		{
			// These are written out of number order, so the read must sort them: 3 before 7.
			object[] news = { 7, "News", 471.25, true, false };
			object[] sport = { 3, "Sport", 183.5, false, true };
			Submit(news, sport);

			IList channels = RegistryManipulator.GetChannels();
			Assert.Equal(2, channels.Count);
			AssertChannel(sport, channels[0]);
			AssertChannel(news, channels[1]);

			Submit(sport);

			AssertChannel(sport, Assert.Single(RegistryManipulator.GetChannels()));
			using (RegistryKey accepted = Registry.CurrentUser.OpenSubKey(Configuration.Instance.FrequenciesAcceptedKey))
			{
				// 183.5 MHz × 1000 = 183500 kHz; channel 7's 471250 was cleared by the second
				// Submit.
				Assert.Equal(new[] { "183500" }, accepted.GetValueNames());
				Assert.Equal(3, accepted.GetValue("183500"));
			}
		}

		[Fact]
		public void GetChannelsReadsTheTunerKeyThatOptionsSet()
		{
			Submit(new object[] { 1, "First", 100.0, true, true });
			// The second Submit deletes only under Other, so channel 1 stays under Channels.
			Configuration.Instance.TunerKey = root + @"\Other";
			Submit(new object[] { 2, "Second", 200.0, true, true });

			Assert.Equal(2, ((Channel) Assert.Single(RegistryManipulator.GetChannels())).Number);
			Configuration.Instance.TunerKey = root + @"\Channels";
			Assert.Equal(1, ((Channel) Assert.Single(RegistryManipulator.GetChannels())).Number);
		}

		[Fact]
		public void MissingKeysAndValuesAreReported()
		{
			// No Submit has run yet, so the tuner key is absent and OpenExisting throws with its
			// path.
			Exception populate = Assert.ThrowsAny<Exception>(() => RegistryManipulator.GetChannels());
			Assert.Contains(root + @"\Channels", populate.Message);

			Directory.CreateDirectory(exportDir);
			// Export opens the tuner key before creating its writer, so this fails before any file
			// is written.
			Exception export = Assert.ThrowsAny<Exception>(() => RegistryManipulator.ExportChannels(
				Path.Combine(exportDir, "t.reg"), Path.Combine(exportDir, "a.reg"), Path.Combine(exportDir, "r.reg")));
			Assert.Contains(root + @"\Channels", export.Message);

			// This channel has only Frequency, so Name reads as null and both flags as false.
			using (RegistryKey channelKey = Registry.CurrentUser.CreateSubKey(Configuration.Instance.TunerKey + @"\4"))
				channelKey.SetValue("Frequency", 200000, RegistryValueKind.DWord);
			Channel unnamed = (Channel) Assert.Single(RegistryManipulator.GetChannels());
			Assert.Equal(4, unnamed.Number);
			Assert.Null(unnamed.Name);
		}

		[Fact]
		public void ExportWritesTheThreeKeysInRegeditFormat()
		{
			Submit(new object[] { 7, "Say \"Hi\" C:\\TV", 471.25, true, false },
				new object[] { 3, "Sport", 183.5, false, true });
			Directory.CreateDirectory(exportDir);
			string tuner = Path.Combine(exportDir, "t.reg"), accepted = Path.Combine(exportDir, "a.reg"), rejected = Path.Combine(exportDir, "r.reg");

			RegistryManipulator.ExportChannels(tuner, accepted, rejected);

			string key = "[HKEY_CURRENT_USER\\" + Configuration.Instance.TunerKey;
			Assert.Equal("\uFEFF" +
				"Windows Registry Editor Version 5.00\r\n\r\n" +
				key + "]\r\n\r\n" +
				key + "\\3]\r\n" +
				"\"Favorite\"=dword:00000000\r\n" +
				"\"Frequency\"=dword:0002cccc\r\n" +
				"\"Name\"=\"Sport\"\r\n" +
				"\"VisualSelection\"=dword:00000001\r\n\r\n" +
				key + "\\7]\r\n" +
				"\"Favorite\"=dword:00000001\r\n" +
				"\"Frequency\"=dword:000730d2\r\n" +
				"\"Name\"=\"Say \\\"Hi\\\" C:\\\\TV\"\r\n" +
				"\"VisualSelection\"=dword:00000000\r\n\r\n",
				Encoding.Unicode.GetString(File.ReadAllBytes(tuner)));
			Assert.Contains("\"471250\"=dword:00000007", File.ReadAllText(accepted));
			// The rejected key has no values, but DeleteChannels created it, so its export holds
			// only the header.
			Assert.Contains("[HKEY_CURRENT_USER\\" + Configuration.Instance.FrequenciesRejectedKey + "]", File.ReadAllText(rejected));
		}
	}
}
