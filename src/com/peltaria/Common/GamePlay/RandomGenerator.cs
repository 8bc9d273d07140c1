/*
 * Wraps the integer overload of UnityEngine.Random.Range behind IRandomGenerator, so results
 * include min and exclude max.
 */
using UnityEngine;

namespace Com.Peltaria.Common.GamePlay
{
    public class RandomGenerator : IRandomGenerator
    {
        public RandomGenerator()
        {
        }

        public int Generate(int min, int max)
        {
            return Random.Range(min, max);
        }
    }
}
