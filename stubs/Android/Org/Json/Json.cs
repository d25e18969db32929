// Stand-in for Mono.Android's Org.Json namespace: the app only imports it, so one internal type makes it exist.
namespace Org.Json
{
    internal static class NamespaceMarker { }
}
