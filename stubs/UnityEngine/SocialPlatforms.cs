// Stand-in for the Unity engine (UnityEngine.SocialPlatforms): the game imports this namespace but uses nothing from it.
namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// A namespace needs a type in the assembly for the game's using directive to compile.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
