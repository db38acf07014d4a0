/*
 * Buffers log lines in the static LogList; saveLogList writes them, one per line and in order, to
 * a new .dat file in the current directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace MoBaSRCP
{
	public static class Log
    {
        public static List<string> LogList = new List<string>();

        public static void saveLogList()
        {
            string fileName = Environment.CurrentDirectory + Path.DirectorySeparatorChar + Stopwatch.GetTimestamp().ToString(CultureInfo.InvariantCulture) + ".dat";
            FileStream fs = new FileStream(fileName, FileMode.Create);
            TextWriter w = new StreamWriter(fs);
            foreach (string s in LogList)
            {
                w.WriteLine(s);
            }
            // The writer buffers text, so it must be flushed before the underlying stream is
            // closed.
            w.Flush();
            fs.Close();
        }
    }
}
