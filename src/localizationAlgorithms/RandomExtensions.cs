using System;
using networkdll;

namespace localizationAlgorithms
{
    public static class RandomExtensions
    {
        /// <summary>
        /// Gaussian draw for the Kalman filters' measurement noise, through the project's own
        /// generator seeded from the caller's Random.
        /// </summary>
        public static double NextGuass_Double(this Random random, double ave, double sigma)
        {
            return new AnchorMobility.Rand(random.Next()).NextGuass_Double(ave, sigma);
        }
    }
}
