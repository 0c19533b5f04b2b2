/*
 * Keeps a simple moving average over the last period inputs and stores every input and every
 * average, so both lists grow by one on each Average call. ComputeLastTurnPoint scans the stored
 * averages backward.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrataRen
{
    public class ZensaVioSMA
    {
        private int period;
        private List<double> rawPoints;
        private List<double> avgPoints;

        public ZensaVioSMA(int iPeriod)
        {
            period = iPeriod;
            rawPoints = new List<double>();
            avgPoints = new List<double>();
        }

        /// <summary>
        /// Until period points exist, the mean covers all of them. For example, with period 3,
        /// inputs 2, 4, 6, 8 give 2, 3, 4, 6. A period of 0 or less leaves the window empty and
        /// returns NaN.
        /// </summary>
        public double Average(double iNewPoint)
        {
            rawPoints.Add(iNewPoint);

            double sum = 0;
            double count = 0;

            for (int index = rawPoints.Count - 1; index >= Math.Max(rawPoints.Count - period, 0); index--)
            {
                sum += rawPoints[index];
                count++;
            }

            avgPoints.Add(sum / count);

            return sum / count;
        }
        
        /// <summary>
        /// Walks back from the newest average to the first point above it whose predecessor is
        /// lower, or below it whose predecessor is higher. It returns the step count and outputs
        /// that predecessor. For example, averages 1, 3, 5, 4, 2 return 3 with value 3. Fewer than
        /// two averages or no match returns 0 with value 0.
        /// </summary>
        public int ComputeLastTurnPoint(ref double refCycleValue)
        {
            refCycleValue = 0;

            if (avgPoints.Count == 0)
                return 0;

            int barNum = 0;
            double value = avgPoints[avgPoints.Count - 1];

            for (int index = avgPoints.Count - 1; index > 0; index--)
            {
                barNum++;

                if (avgPoints[index] > value && avgPoints[index - 1] < avgPoints[index])
                {
                    refCycleValue = avgPoints[index - 1];
                    return barNum;
                }

                if (avgPoints[index] < value && avgPoints[index - 1] > avgPoints[index])
                {
                    refCycleValue = avgPoints[index - 1];
                    return barNum;
                }
            }

            return 0;
        }
    }
}
