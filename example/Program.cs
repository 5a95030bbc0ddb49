namespace Pelbefen.Debug.CommandLists
{
	using System;

	class Program
	{
		static void Main()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				FileSaveInfo.WriteLine(line);
			}
			// The buffered lines are written when the program ends.
		}
	}
}
