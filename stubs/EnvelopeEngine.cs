// Stand-in for the EnvelopeEngine package: the scripts only name its namespace, which a type must hold to be seen.
namespace EnvelopeEngine
{
    internal static class Package
    {
    }
}
