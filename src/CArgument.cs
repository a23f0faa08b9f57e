/*
 * Carries the inputs for one CCalc.getResults search. These are two target resistance/reactance
 * pairs with their frequencies, the relative tolerance dm, and the length range ldmin..ldmax with
 * step dld. It also holds dd (passed to CKark.getXs as the diameter), the feed-fraction count nocf
 * and the mw2 switch. getResults reads every property once at its start and derives the scan count
 * from ndip.
 */
using System;

namespace DipolFinder
{
    public class CArgument
    {
        // ===================================================
        // Variables
        // ===================================================
        private double f_1;
        private double ra_1;
        private double xa_1;
        private double f_2;
        private double ra_2;
        private double xa_2;
        /// <summary>
        /// Relative tolerance: a match needs each computed value within dm times its target, so dm
        /// 0.1 with ra1 50 allows a resistance difference under 5.
        /// </summary>
        private double _dm;
        private double _ldmin;
        private double _ldmax;
        private double _dld;
        private double _dd;
        private int _nocf;
        private int _prozent;
        /// <summary>
        /// When true, a length and feed fraction must also match ra2 and xa2 at f2 before they are
        /// kept.
        /// </summary>
        private bool _mw2;
        // Properties //
        // ==============
        public double f1
        {
            get { return f_1; }
            set { f_1 = value; }
        }
        public double ra1
        {
            get { return ra_1; }
            set { ra_1 = value; }
        }
        public double xa1
        {
            get { return xa_1; }
            set { xa_1 = value; }
        }
        // ==============
        public double f2
        {
            get { return f_2; }
            set { f_2 = value; }
        }
        public double ra2
        {
            get { return ra_2; }
            set { ra_2 = value; }
        }
        public double xa2
        {
            get { return xa_2; }
            set { xa_2 = value; }
        }

        public double dm
        {
            get { return _dm; }
            set { _dm = value; }
        }
        public double ldmin
        {
            get { return _ldmin; }
            set { _ldmin = value; }
        }
        public double ldmax
        {
            get { return _ldmax; }
            set { _ldmax = value; }
        }
        public double dld
        {
            get { return _dld; }
            set { _dld = value; }
        }
        public double dd
        {
            get { return _dd; }
            set { _dd = value; }
        }
        public int nocf
        {
            get { return _nocf; }
            set { _nocf = value; }
        }
        public int prozent
        {
            get { return _prozent; }
            set { _prozent = value; }
        }
        public bool mw2
        {
            get { return _mw2; }
            set { _mw2 = value; }
        }

        /// <summary>
        /// Counts the scanned lengths including both ends: ldmin 10, ldmax 40 and dld 0.5 give 30 /
        /// 0.5 + 1 = 61. Convert.ToInt32 rounds a fractional quotient to the nearest integer,
        /// halves to even. With dld 8, 4.75 becomes 5, giving lengths 10 to 42. A dld of zero gives
        /// an infinite or NaN quotient, which Convert.ToInt32 rejects with OverflowException.
        /// </summary>
        public int ndip
        {
            get
            {
                return Convert.ToInt32((ldmax - ldmin) / dld + 1);
            }
        }

        /// <summary>
        /// prozent is not among the arguments, so it stays zero unless a caller sets it.
        /// </summary>
        public CArgument(double _f1, double _ra1, double _xa1, double _f2, double _ra2, double _xa2, double _dm, double _ldmin, double _ldmax, double _dld, double _dd, int _nocf, bool _mw2)
        {
            this.f1 = _f1;
            this.ra1 = _ra1;
            this.xa1 = _xa1;
            this.f2 = _f2;
            this.ra2 = _ra2;
            this.xa2 = _xa2;

            this.dm = _dm;
            this.ldmin = _ldmin;
            this.ldmax = _ldmax;
            this.dld = _dld;
            this.dd = _dd;
            this.nocf = _nocf;
            this.mw2 = _mw2;
        }


    }
}
