/*
 * Holds the rows CCalc.getResults finds, starting from an empty list, and zmax, which getResults
 * sets to the row count.
 */
using System.Collections.Generic;

namespace DipolFinder
{
    public class CDipolFinder
    {
        IList<CResRow> _results;
        public int zmax;

        public CDipolFinder()
        { 
            this._results = new List<CResRow>();        
        }

        public IList<CResRow> Results
        {
            get { return this._results; }
            set { this._results = value; }
        }
    }
}
