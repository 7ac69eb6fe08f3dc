// Stand-in for outside libraries that src only names in a `using` (SETUtil in Day09; AssetBundles
// and ma in gameCameraController) and never calls. A namespace reaches a referencing assembly only
// through a type, so each holds one empty internal type.
namespace SETUtil
{
    internal static class SETUtilNamespace
    {
    }
}

namespace AssetBundles
{
    internal static class AssetBundlesNamespace
    {
    }
}

namespace ma
{
    internal static class MaNamespace
    {
    }
}
