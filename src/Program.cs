/*
 * Reads thirteen command-line values into a CArgument, runs CCalc.getResults on a BackgroundWorker
 * and blocks the main thread on a ManualResetEvent until the worker completes. While the search
 * runs, progress percentages go to standard error. Ctrl+C only requests cancellation, so the rows
 * found up to then are still printed. The table and zmax go to standard output. Any bad argument
 * ends the run with exit code 1 before the worker starts.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace DipolFinder
{
    /// <summary>
    /// Start of the program: takes the 13 values of CArgument from the command line, runs the search
    /// on a BackgroundWorker, shows its progress, cancels it on Ctrl+C and prints the rows found.
    /// </summary>
    public static class Program
    {
        private static readonly string[] names = { "f1", "ra1", "xa1", "f2", "ra2", "xa2", "dm", "ldmin", "ldmax", "dld", "dd", "nocf", "mw2" };
        private const string columns = "{0,10} {1,6} {2,10} {3,10}";

        public static int Main(string[] args)
        {
            if (args.Length != names.Length)
            {
                Console.Error.WriteLine("usage: DipolFinder " + string.Join(" ", names));
                return 1;
            }
            // Only the first 11 arguments are doubles; nocf and mw2, at indices 11 and 12, are
            // parsed below with their own types.
            double[] v = new double[11];
            for (int i = 0; i < v.Length; i++)
            {
                // Invariant culture makes the dot the decimal separator, so "0.5" parses the same
                // on every locale.
                if (!double.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    Console.Error.WriteLine(names[i] + " is not a number: " + args[i]);
                    return 1;
                }
            }
            int nocf;
            if (!int.TryParse(args[11], NumberStyles.Integer, CultureInfo.InvariantCulture, out nocf))
            {
                Console.Error.WriteLine("nocf is not a whole number: " + args[11]);
                return 1;
            }
            bool mw2;
            // bool.TryParse accepts true or false in any letter case, so "True" passes and "1"
            // does not.
            if (!bool.TryParse(args[12], out mw2))
            {
                Console.Error.WriteLine("mw2 is not true or false: " + args[12]);
                return 1;
            }
            CArgument arg = new CArgument(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], nocf, mw2);

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            CDipolFinder cfinder = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Result carries the CDipolFinder to RunWorkerCompleted, where it is cast back.
            bw.DoWork += (object sender, DoWorkEventArgs e) => e.Result = CCalc.getResults(bw, arg);
            // Progress and completion arrive on pool threads in no fixed order; the lock keeps a late
            // percentage from being written once the rows are printed.
            bw.ProgressChanged += (object sender, ProgressChangedEventArgs e) =>
            {
                lock (done)
                {
                    if (cfinder == null)
                        Console.Error.Write("\r" + e.ProgressPercentage + " %");
                }
            };
            bw.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {
                lock (done)
                {
                    cfinder = (CDipolFinder)e.Result;
                }
                done.Set();
            };
            ConsoleCancelEventHandler cancel = (object sender, ConsoleCancelEventArgs e) =>
            {
                // Setting Cancel keeps the process alive after Ctrl+C, so the worker can stop and
                // the rows found so far are still printed.
                e.Cancel = true;
                bw.CancelAsync();
            };
            Console.CancelKeyPress += cancel;
            bw.RunWorkerAsync();
            // A console Main has no synchronization context, so the worker's events run on pool
            // threads while this thread waits here.
            done.WaitOne();
            // Once the handler is removed, a later Ctrl+C ends the process as usual.
            Console.CancelKeyPress -= cancel;
            // Ends the line that the \r progress updates kept overwriting.
            Console.Error.WriteLine();

            Console.WriteLine(columns, "l_Dipol", "OCF", "l_1", "l_2");
            foreach (CResRow row in cfinder.Results)
            {
                // Invariant culture prints decimals with a dot on any locale, as in 0.35 and
                // 14.53.
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, columns, row.l_Dipol, row.OCF, row.l_1, row.l_2));
            }
            Console.WriteLine("zmax " + cfinder.zmax);
            return 0;
        }
    }
}
