// Named by the using directives of UIControl and UIGameReady; none of its types is used, so the
// namespace is declared and stays empty.
namespace Child.GameData
{
}
