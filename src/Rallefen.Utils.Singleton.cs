// Named by the using directives of TearchController, TearchAnimEvent, UIModeController and
// ServerData; none of its types is used, so the namespace is declared and stays empty.
namespace Rallefen.Utils.Singleton
{
}
