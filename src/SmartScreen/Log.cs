/*
 * Writes log lines to a text file, opening "log.txt" in the application base directory on first
 * use unless a file was opened first. Every Add writes and flushes under one lock, so lines from
 * socket callback threads do not interleave.
 */
using System;

namespace SmartScreen
{
	static class Log
	{
		private static System.IO.StreamWriter sw;
		private static bool	logFileOpen = false;
		public static frmSmartScreen parent;
		private static object Add_Lock = new object();
      
		//=======================================================================
		public static void OpenLogFile(){
			// The false argument truncates any existing log at start-up.
			sw = new System.IO.StreamWriter(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log.txt"),false);          
			logFileOpen = true;
		}
		//=======================================================================
		public static void OpenLogFile(string fileName){      
			sw = new System.IO.StreamWriter(fileName,false);          
			logFileOpen = true;
		}

		//=======================================================================
		public static void Add(string text){
			lock (Add_Lock) {
				if (logFileOpen == false) {
					OpenLogFile();
				}
				sw.WriteLine(text);
				// Flushing each line keeps the file current at the cost of a write per call.
				sw.Flush();
			}
		}
	}
}
