using System;

namespace DipolFinder
{
    public static class CKark
    {
        #region Private Member
        // ===================================================
        // Konstanten
        // ===================================================
        // konstante euler; 
        private const double C = 0.577215664901;
        // Freiraum-Impedanz: 376,73 Ohm
        private const double Z0 = 376.73;
        // relativer Verkürzungsfaktor
        private const double VF = 1;
        #endregion

        /// <summary>
        /// Sine integral by a left Riemann sum with step 0.01, taking sin(t)/t as 1 at t = 0.
        /// Always adds at least one step, so Si(0) is 0.01, not 0; accuracy is limited by the step.
        /// </summary>
        private static double Si(double x)
        {
            double ssum = 0;
            double lpz = 0;
            double lrw = 0.01;
            double S;


            do
            {
                if (lpz > 0)
                    S = Math.Sin(lpz) / lpz * lrw;
                else
                    S = lrw;
                ssum = ssum + S;
                lpz = lpz + lrw;
            } while (lpz <= x);

            return ssum;
        }

        /// <summary>
        /// Cosine integral as Euler's constant + ln x minus the integral of (1-cos t)/t, summed in
        /// steps of 0.01. x must be positive, since Math.Log(0) is negative infinity.
        /// </summary>
        private static double Ci(double x)
        {
            double csum = 0;
            double lpz = 0;
            double lrw = 0.01;
            double C;

            do
            {
                if (lpz > 0)
                    C = (1 - Math.Cos(lpz)) / lpz * lrw;
                else
                    C = 0;

                csum = csum + C;
                lpz = lpz + lrw;
            } while (lpz <= x);

            return CKark.C + Math.Log(x) - csum;
        }

        /// <summary>
        /// Methode getRs( lbd, h )
        /// Reeller Anteil der Impedanz: Rs = (R/(sin**2))
        /// 2*R = 2*(C + ln(2b) - Ci(2b)) + sin(2b)*(Si(4b) - 2*Si(2b)) + cos(2b)*(C + ln(b) + Ci(4b) - 2*Ci(2b))
        /// R  => Zuleitungs-Impedanz
        /// b = kh = (2 * PI * h) / Labda
        /// </summary>
        public static double getRs(double lbd, double h)
        {
            // Lengths are in metres, in the same unit as lbd.
            h = VF * h;
            double k = 2 * Math.PI / lbd;
            double _2R = 2 * (C + Math.Log(2 * k * h) - Ci(2 * k * h)) + Math.Sin(2 * k * h) * (Si(4 * k * h) - 2 * Si(2 * k * h)) + Math.Cos(2 * k * h) * (C + Math.Log(k * h) + Ci(4 * k * h) - 2 * Ci(2 * k * h));
            double R = _2R * Z0 / 4 / Math.PI;
            // Division by sin²(kh) moves the resistance to the feed point; it diverges where kh is
            // a multiple of π, that is where h is a multiple of half a wavelength.
            return R / Math.Sin(k * h) / Math.Sin(k * h);
        }

        /// <summary>
        /// Methode getXs( lbd, h, d)
        /// Imaginaeren Anteil der Impedanz: Xs = (X/(sin**2))
        /// 2*X = 2*Si(2kh) + cos(2kh)*(2*Si(2kh) - Si(4kh)) + sin(2kh)*(C + ln(((kd)**2)/4/k/h) + Ci(4kh) - 2*Ci(2kh)) :: k = 2PI/lbd
        /// X  => Zuleitungs-Reaktanz
        /// b = kh = (2 * PI * h) / Labda
        /// d = Durchmesser des Antennen-Rohrs
        /// </summary>
        public static double getXs(double lbd, double h, double d)
        {
            h = VF * h;
            // The diameter is given in millimetres and turned into metres here, so 2 mm becomes
            // 0.002.
            d = d / 1000;
            double k = 2 * Math.PI / lbd;
            // k*k*d*d/4/k/h reduces to k·d²/(4h); a d of 0 turns the log into negative infinity.
            double _2X = 2 * Si(2 * k * h) + Math.Cos(2 * k * h) * (2 * Si(2 * k * h) - Si(4 * k * h)) + Math.Sin(2 * k * h) * (C + Math.Log(k * k * d * d / 4 / k / h) + Ci(4 * k * h) - 2 * Ci(2 * k * h));
            double X = _2X * Z0 / 4 / Math.PI;
            return X / Math.Sin(k * h) / Math.Sin(k * h);
        }

    }
}
