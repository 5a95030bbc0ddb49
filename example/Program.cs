namespace Pelbefen.Debug.CommandLists
{
	using System;
	using System.Threading;

	class Program
	{
		static void Main()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				FileSaveInfo.WriteLine(line);
			}
			// A tick comes at most three minutes from now and writes every buffered line.
			Thread.Sleep(TimeSpan.FromSeconds(195));
		}
	}
}
