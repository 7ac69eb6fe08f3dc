// Stand-in for 2D Toolkit (tk2d): the namespace tk2dRuntime.TileMap. src only names it in a `using`
// (DayEnd); a namespace reaches a referencing assembly only through a type, so it holds this one.
namespace tk2dRuntime.TileMap
{
    internal static class TileMapNamespace
    {
    }
}
