namespace Pelbefen.Debug.CommandLists
{
	using System;
	using System.IO;
	using System.Threading;
	using System.Diagnostics;
	using System.Collections.Specialized;

	class InnerFileSaveInfo
	{
        private string fileName;
        public bool AutoSave
        {
            get
            {
                return timer.Enabled;
            }
            set
            {
                timer.Enabled = value;
            }
        }

        private System.Timers.Timer timer = new System.Timers.Timer(TimeSpan.FromMinutes(3).TotalMilliseconds);
        private StringCollection stringCollection = new StringCollection();
        public InnerFileSaveInfo(string fileName)
        {
            this.fileName = fileName;
            timer.Elapsed += timer_Elapsed;
            // Lines still buffered when the program ends are written then.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => timer_Elapsed(sender, null);
        }
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread each three-minute tick, and once at exit. The file is
            // opened in Append mode, so it is created on the first tick and earlier lines are kept.
            try
            {
                FileStream fileStream = new FileStream(fileName, FileMode.Append);
                StreamWriter writer = new StreamWriter(fileStream);
                try
                {
                    lock (stringCollection)
                    {
                        foreach (string str in stringCollection)
                        {
                            writer.WriteLine(str);
                        }
                        // Clearing inside the same lock as the write loop means a line added during a
                        // flush is either written now or kept for the next tick, never dropped.
                        stringCollection.Clear();
                    }
                }
                finally
                {
                    writer.Close();
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                // The timer would swallow this. When the file can't be opened, the lines stay
                // buffered for the next tick.
                Console.Error.WriteLine(ex.Message);
            }
        }
        public void WriteLine(string str)
        {
            lock (stringCollection)
            {
                stringCollection.Add(str);
                // No write to file.
            }
        }
	}

	abstract public class FileSaveInfo
	{
        /// <summary>
        /// Created when the class is first used. Every caller shares this one buffer and file.
        /// </summary>
        private static InnerFileSaveInfo innerFileSaveInfo = new InnerFileSaveInfo(@"C:\11.txt");

		public static void WriteLine(string str)
		{
            // The first call starts the timer. Later calls find it running and only buffer the
            // line.
            if (!innerFileSaveInfo.AutoSave)
            {
                innerFileSaveInfo.AutoSave = true;
            }
            innerFileSaveInfo.WriteLine(str);
		}
	}
}
