/*
 * Finds the largest value in a dictionary's values or in a list of ints or floats with one linear
 * scan. Each method starts its running maximum at zero, so an empty collection, or one holding
 * only negative values, returns 0.
 */
using System.Collections.Generic;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class Calc
    {
        /// <summary>
        /// For the values 3 and 7 the loop raises the maximum from 0 to 3 and then to 7, and
        /// returns 7.
        /// </summary>
        public static int CalcMaxValueInDictionary(Dictionary<string, int> calcList)
        {
            int i = 0;
            foreach (KeyValuePair<string, int> item in calcList)
            {
                if (item.Value > i)
                {
                    i = item.Value;
                }
            }
            return i;
        }

        public static int CalcMaxValueInlist(List<int> calcList)
        {
            int i = 0;
            for (int k = 0; k < calcList.Count; k++)
            {
                if (calcList[k] > i)
                {
                    i = calcList[k];
                }
            }
            return i;
        }

        public static float CalcMaxValueInlist(List<float> calcList)
        {
            float i = 0;
            for (int k = 0; k < calcList.Count; k++)
            {
                if (calcList[k] > i)
                {
                    i = calcList[k];
                }
            }
            return i;
        }
    }
}
