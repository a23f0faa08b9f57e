/*
 * Searches for dipole lengths and feed fractions whose computed impedance matches target values.
 * Each of ndip lengths is split at each of nocf feed fractions into a short and a long leg. The
 * leg impedances are summed, clamped and compared with ra1 and xa1 within tolerance; with mw2 set,
 * the same test must also pass at f2. Each hit becomes a CResRow, and the BackgroundWorker
 * receives progress after every length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DipolFinder
{
    public static class CCalc
    {
        public static CDipolFinder getResults(BackgroundWorker bw, CArgument arg)
        {
            double f_1 = arg.f1;
            double ra_1 = arg.ra1;
            double xa_1 = arg.xa1;
            double f_2 = arg.f2;
            double ra_2 = arg.ra2;
            double xa_2 = arg.xa2;

            // dm 0.1 with xa1 -30 gives eps_xa1 3; Math.Abs keeps reactance tolerances positive.
            double eps_ra1 = arg.dm * ra_1;
            double eps_xa1 = Math.Abs(arg.dm * xa_1);
            double eps_ra2 = arg.dm * ra_2;
            double eps_xa2 = Math.Abs(arg.dm * xa_2);

            double ldmin = arg.ldmin;
            double ldmax = arg.ldmax;
            double dld = arg.dld;
            double dd = arg.dd;

            int ndip = arg.ndip;
            double nOCF = arg.nocf;
            bool mw2 = arg.mw2;

            int _prozent = arg.prozent;
            int zmax = 0;

            double l_dip;
            double l_ocf;
            double diff_ra1 = 0;
            double diff_xa1 = 9;
            double diff_ra2 = 0;
            double diff_xa2 = 0;
            double diff_ra2_1 = 0;
            double diff_xa2_1 = 0;

            CResRow res = null;
            CDipolFinder cfinder = new CDipolFinder();
            for (int x = 0; x < ndip; x++)
            {
                // Once cancellation is requested, the remaining lengths add no rows, but the loop
                // still runs to ndip and the rows found so far are returned.
                if (!bw.CancellationPending)
                {
                    // Progressing
                    _prozent++;
                    // Dipoll durchwandert
                    l_dip = ldmin + x * dld;
                    // Fractions run from 0.5 / nOCF up to exactly 0.5, so nOCF 4 gives 0.125,
                    // 0.25, 0.375 and 0.5. A 40 length at 0.25 splits into 10 and 30. Because nOCF
                    // is a double, 0.5 / nOCF avoids integer division.
                    for (int y = 1; y <= nOCF; y++)
                    {
                        // Differenz Berechnung von OCF
                        l_ocf = (0.5 / nOCF) * y;
                        double l_kurz = l_dip * l_ocf;
                        double l_lang = l_dip - l_kurz;

                        // Each leg contributes half of its CKark value, with 300 / f_1 passed as
                        // lbd.
                        diff_ra1 = 0.5 * CKark.getRs(300 / f_1, (l_kurz));
                        diff_xa1 = 0.5 * CKark.getXs(300 / f_1, (l_kurz), dd);
                        diff_ra2 = 0.5 * CKark.getRs(300 / f_1, (l_lang));
                        diff_xa2 = 0.5 * CKark.getXs(300 / f_1, (l_lang), dd);

                        diff_ra1 = diff_ra1 + diff_ra2;
                        diff_xa1 = diff_xa1 + diff_xa2;
                        // Korrektur von NEGATIVEn Berechnungen
                        if (diff_ra1 > 5000) diff_ra1 = 5000;
                        if (diff_ra1 < 0.01) diff_ra1 = 0.01;
                        // Sums are held to 0.01..5000 for resistance and ±5000 for reactance, so a
                        // computed 7200 is compared as 5000.
                        if (diff_xa1 > 5000) diff_xa1 = 5000;
                        if (diff_xa1 < -5000) diff_xa1 = -5000;

                        double rz_1 = Math.Abs(ra_1 - diff_ra1);
                        double xz_1 = Math.Abs(xa_1 - diff_xa1);

                        if ((rz_1 < eps_ra1) & (xz_1 < eps_xa1))
                        {
                            // With mw2, the same legs are recomputed with 300 / f_2 and must also
                            // fall within eps_ra2 and eps_xa2.
                            if (mw2)
                            {
                                diff_ra2_1 = 0.5 * CKark.getRs(300 / f_2, (l_kurz));
                                diff_xa2_1 = 0.5 * CKark.getXs(300 / f_2, (l_kurz), dd);
                                diff_ra2 = 0.5 * CKark.getRs(300 / f_2, (l_lang));
                                diff_xa2 = 0.5 * CKark.getXs(300 / f_2, (l_lang), dd);

                                diff_ra2_1 = diff_ra2_1 + diff_ra2;
                                diff_xa2_1 = diff_xa2_1 + diff_xa2;
                                // Korrektur von NEGATIVEn Berechnungen

                                if (diff_ra2_1 > 5000) diff_ra2_1 = 5000;
                                if (diff_ra2_1 < 0.01) diff_ra2_1 = 0.01;
                                if (diff_xa2_1 > 5000) diff_xa2_1 = 5000;
                                if (diff_xa2_1 < -5000) diff_xa2_1 = -5000;

                                double rz_2 = Math.Abs(ra_2 - diff_ra2_1);
                                double xz_2 = Math.Abs(xa_2 - diff_xa2_1);

                                if ((rz_2 < eps_ra2) & (xz_2 < eps_xa2))
                                {
                                    res = new CResRow();
                                    res.l_Dipol = l_dip;
                                    res.OCF = l_ocf;
                                    cfinder.Results.Add(res);
                                    zmax++;
                                }
                            }
                            else
                            {
                                res = new CResRow();
                                res.l_Dipol = l_dip;
                                res.OCF = l_ocf;
                                cfinder.Results.Add(res);
                                zmax++;
                            }
                        }

                    }

                }
                // Percent of lengths done, assuming prozent starts at 0; the call runs even once
                // cancellation is pending, but prozent no longer counts up, so it stays put.
                bw.ReportProgress((_prozent * 100) / (ndip));
            }

            // The query captures the Results list when built, so replacing cfinder keeps the rows,
            // copied in order.
            IEnumerable<CResRow> rescfinder = from row in cfinder.Results
                                              select row;

            cfinder = null;
            cfinder = new CDipolFinder();
            foreach (CResRow row in rescfinder)
            {
                cfinder.Results.Add(row);
            }
            // zmax rises once per added row, so it equals Results.Count.
            cfinder.zmax = zmax;

            return cfinder;
        }
    }
}
