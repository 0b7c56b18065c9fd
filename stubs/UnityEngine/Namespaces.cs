// Stand-in for the namespaces UnityEngine.Networking and UnityEngine.UI, which some scripts import
// but take nothing from: each holds one empty marker so that the imports resolve.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
