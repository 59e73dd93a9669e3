// Stand-in for Unity.Mathematics, not the real package: only math.clamp, which KarekterHareket calls.
namespace Unity.Mathematics;

public static class math
{
    /// <summary>
    /// Throws when lowerBound exceeds upperBound; Unity.Mathematics does not.
    /// </summary>
    public static float clamp(float valueToClamp, float lowerBound, float upperBound) => System.Math.Clamp(valueToClamp, lowerBound, upperBound);
}
