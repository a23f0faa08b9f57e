/*
 * Stores one matching length and feed fraction unrounded and exposes them and both leg lengths
 * rounded to two decimals.
 */
using System;

namespace DipolFinder
{
    public class CResRow
    {
        #region Private Member

        private double _l_dipol;
        private double _ocf;

        #endregion

        public double l_Dipol
        {
            // Rounds via the "0.##" format, so 12.3456 reads as 12.35.
            get { return Convert.ToDouble(this._l_dipol.ToString("0.##")); }
            set { this._l_dipol = value; }
        }

        public double OCF
        {
            get { return Convert.ToDouble(this._ocf.ToString("0.##")); }
            set { this._ocf = value; }
        }

        public double l_1
        {
            // Shorter side: the unrounded feed fraction times the unrounded length, e.g. 0.025 ×
            // 40 = 1.
            get { return Convert.ToDouble((this._ocf * this._l_dipol).ToString("0.##")); }
        }

        public double l_2
        {
            // Subtracts the rounded l_1, so length 40 with OCF 0.333 gives l_1 13.32 and l_2
            // 26.68.
            get { return Convert.ToDouble((this._l_dipol - this.l_1).ToString("0.##")); }
        }
    }
}
