/*
 * Checks that Logger writes each message as one line to whichever file LogFile names at the time
 * of the call, using two temporary files that are deleted afterwards.
 */
using System.IO;
using ATITunerEditor.UI;
using Xunit;

namespace ATITunerEditor.Tests
{
	public class LoggerTests
	{
		[Fact]
		public void AddMessageAppendsTimestampedLinesToTheCurrentLogFile()
		{
			string first = Path.GetTempFileName(), second = Path.GetTempFileName();
			try
			{
				Logger.Instance.LogFile = first;
				Logger.Instance.AddMessage("first message");
				Logger.Instance.LogFile = second;
				Logger.Instance.AddMessage("second message");
				Logger.Instance.Destroy();

				string[] lines = File.ReadAllLines(first);
				Assert.Single(lines);
				// The stamp reads year/month/day, then the time with four digits after the
				// seconds' dot.
				Assert.Matches(@"^\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\.\d{4}\] first message$", lines[0]);
				Assert.EndsWith("] second message", Assert.Single(File.ReadAllLines(second)));
			}
			finally
			{
				File.Delete(first);
				File.Delete(second);
			}
		}
	}
}
