namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Source of random integers, replaceable in tests.
    /// </summary>
    public interface IRandomGenerator
    {
        /// <summary>
        /// A number from min up to but not including max.
        /// </summary>
        int Generate(int min, int max);
    }
}
