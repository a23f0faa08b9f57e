/*
 * Checks the dipole search end to end through Program.Main, with the console swapped for string
 * writers. It also checks the parts on their own: CCalc.getResults driven by a BackgroundWorker
 * that is never started, the CKark resistance and reactance of a half-wave dipole, and the CResRow
 * side lengths. The end-to-end runs search 30 to 50 m in 0.5 m steps against the known antenna's
 * measurements. They compare output with its whitespace collapsed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Xunit;

namespace DipolFinder.Tests
{
    /// <summary>
    /// One class, so that the tests that swap the console never run side by side. The known antenna:
    /// a 41 m wire fed at 0.3 shows 127 + j68 ohm at 3.6 MHz and 111 - j61 ohm at 7.1 MHz.
    /// </summary>
    public class DipolFinderTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with empty writers.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly StringWriter error = new StringWriter();

        private int run(params string[] args)
        {
            Console.SetOut(this.output);
            Console.SetError(this.error);
            return Program.Main(args);
        }

        private string search(string mw2)
        {
            Assert.Equal(0, this.run("3.6", "127", "68", "7.1", "111", "-61", "0.2", "30", "50", "0.5", "2", "10", mw2));
            // Splitting with a null separator breaks at any whitespace, and RemoveEmptyEntries
            // drops the padding, so the column widths do not matter.
            return string.Join(" ", this.output.ToString().Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        private static CArgument knownAntenna(double ldmin, double ldmax)
        {
            return new CArgument(3.6, 127, 68, 7.1, 111, -61, 0.2, ldmin, ldmax, 0.5, 2, 10, false);
        }

        [Fact]
        public void searchOnOneMeasurementKeepsEveryMatch()
        {
            // The first row traces as 41 × 0.3 = 12.3 m and 41 − 12.3 = 28.7 m; at 41.5 m the
            // 14.525 m side shows as 14.53.
            Assert.Equal("l_Dipol OCF l_1 l_2 41 0.3 12.3 28.7 41.5 0.35 14.53 26.97 zmax 2", this.search("false"));
        }

        [Fact]
        public void searchOnTwoMeasurementsKeepsOnlyWhatMatchesBoth()
        {
            // Adding the 7.1 MHz measurement rules out 41.5 m, which leaves one row and zmax 1.
            Assert.Equal("l_Dipol OCF l_1 l_2 41 0.3 12.3 28.7 zmax 1", this.search("true"));
        }

        [Fact]
        public void wrongArgumentsGiveOneLineAndExitCode1()
        {
            Assert.Equal(1, this.run("3.6", "127"));
            Assert.Equal(1, this.run("3.6", "127", "68", "7.1", "111", "-61", "0.2", "30", "50", "x", "2", "10", "true"));
            Assert.Equal(1, this.run("3.6", "127", "68", "7.1", "111", "-61", "0.2", "30", "50", "0.5", "2", "10", "maybe"));
            Assert.Contains("usage: DipolFinder f1 ra1 xa1 f2 ra2 xa2 dm ldmin ldmax dld dd nocf mw2\n", this.error.ToString());
            Assert.Contains("dld is not a number: x\n", this.error.ToString());
            Assert.Contains("mw2 is not true or false: maybe\n", this.error.ToString());
            // Each failing call returns before the table is written, so standard output stays
            // empty.
            Assert.Equal("", this.output.ToString());
        }

        [Fact]
        public void searchReportsPercentOfLengthsDone()
        {
            // Not started by RunWorkerAsync, so ReportProgress calls the handler at once.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            List<int> percents = new List<int>();
            bw.ProgressChanged += (object sender, ProgressChangedEventArgs e) => percents.Add(e.ProgressPercentage);
            CCalc.getResults(bw, knownAntenna(40, 41));
            // Lengths 40, 40.5 and 41 m make three reports; 66 rather than 67 shows that the share
            // is truncated, not rounded.
            Assert.Equal(new List<int> { 33, 66, 100 }, percents);
        }

        [Fact]
        public void cancelTriesNoFurtherLengthsAndKeepsTheRowsFound()
        {
            // Cancelled after 41 m, so 41.5 m, which also matches, is not tried.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            // Without this setting, CancelAsync in the handler would throw
            // InvalidOperationException.
            bw.WorkerSupportsCancellation = true;
            bw.ProgressChanged += (object sender, ProgressChangedEventArgs e) => bw.CancelAsync();
            CDipolFinder cfinder = CCalc.getResults(bw, knownAntenna(41, 41.5));
            Assert.Equal(1, cfinder.zmax);
            Assert.Equal(41, Assert.Single(cfinder.Results).l_Dipol);
        }

        [Fact]
        public void halfWaveDipoleGives73PlusJ42Ohm()
        {
            // The ranges bracket the textbook 73 + j42.5 ohm of a half-wave dipole.
            Assert.InRange(CKark.getRs(40, 10), 72.5, 73.5);
            Assert.InRange(CKark.getXs(40, 10, 2), 42, 43);
        }

        [Fact]
        public void shortSideUsesTheFeedFractionTriedNotTheRoundedOne()
        {
            CResRow row = new CResRow();
            row.l_Dipol = 40;
            row.OCF = 0.025;
            // 0.025 × 40 m gives exactly 1 m and 40 − 1 gives 39 m, values that a rounded fraction
            // would miss.
            Assert.Equal(1, row.l_1);
            Assert.Equal(39, row.l_2);
        }
    }
}
