/*
 * Tests a static line buffer two ways: in-process, waiting through timer ticks to check that each
 * tick adds only newly buffered lines, and by running the example program in a fresh working
 * folder with two lines on standard input. The second way checks the file written at exit, or the
 * error text when a folder sits at the file's path.
 */
namespace Pelbefen.Debug.CommandLists
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Threading;
	using Xunit;

	public class FileSaveInfoTests
	{
		[Fact]
		public void EachTickAppendsOnlyTheLinesBufferedSinceTheLastOne()
		{
			string fileName = @"C:\11.txt";
			File.Delete(fileName);
			FileSaveInfo.WriteLine("alpha");
			FileSaveInfo.WriteLine("beta");
			// Buffered lines are not on disk before the first tick.
			Assert.False(File.Exists(fileName));
			// The first tick comes three minutes after the first call.
			Thread.Sleep(TimeSpan.FromSeconds(195));
			// 195 seconds gives a 15-second margin past the three-minute first tick.
			Assert.Equal(new[] { "alpha", "beta" }, File.ReadAllLines(fileName));
			FileSaveInfo.WriteLine("gamma");
			Thread.Sleep(TimeSpan.FromSeconds(180));
			Assert.Equal(new[] { "alpha", "beta", "gamma" }, File.ReadAllLines(fileName));
		}

		[Fact]
		public void LinesAreWrittenAtExitAndAFailedWriteIsReported()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			Assert.Equal("", RunExample(folder));
			Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(Path.Combine(folder, @"C:\11.txt")));
			// A folder in the file's place makes opening it fail, as a missing write right does.
			folder = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(folder, @"C:\11.txt"));
			// The failure appears on standard error, yet RunExample still requires exit code 0.
			Assert.Contains(@"C:\11.txt", RunExample(folder));
		}

		static string RunExample(string folder)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "example.dll") });
			start.WorkingDirectory = folder;
			start.RedirectStandardInput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write("one\ntwo\n");
				// Closing input ends the program's read loop so it reaches exit.
				process.StandardInput.Close();
				// Reading all error output before waiting avoids a stall if that pipe fills.
				string error = process.StandardError.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				return error;
			}
		}
	}
}
