/*
 * Per-sheet factors for trees, electricity and emissions; being consts, they compile into callers,
 * which must be rebuilt after a change.
 */
namespace PrintManager.Common
{
    public static class EnvironmentalFacts
    {
        public const double TreesPerSheet = 0.0001200005;

        public const double ElectricityPerSheet = 0.0534933006;

        public const double EmissionsPerSheet = 0.0319925603;
    }
}
