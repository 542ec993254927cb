/*
 * Maps norm linearly onto min..max; Lerp(0.5, 10, 20) gives 15.
 */
namespace RE_RE
{
    public static class MathExtension
    {
        public static double Lerp(double norm, double min, double max)
        {
            return (max - min) * norm + min;
        }
    }
}
