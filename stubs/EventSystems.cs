// Stand-in for UnityEngine.EventSystems: the scripts only name its namespace, which a type must hold to be seen.
namespace UnityEngine.EventSystems
{
    internal static class Package
    {
    }
}
