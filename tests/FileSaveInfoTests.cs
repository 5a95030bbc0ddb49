namespace Pelbefen.Debug.CommandLists
{
	using System;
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
			Assert.False(File.Exists(fileName));
			// The first tick comes three minutes after the first call.
			Thread.Sleep(TimeSpan.FromSeconds(195));
			Assert.Equal(new[] { "alpha", "beta" }, File.ReadAllLines(fileName));
			FileSaveInfo.WriteLine("gamma");
			Thread.Sleep(TimeSpan.FromSeconds(180));
			Assert.Equal(new[] { "alpha", "beta", "gamma" }, File.ReadAllLines(fileName));
		}
	}
}
