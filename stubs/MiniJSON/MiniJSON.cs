// Stand-in for MiniJSON (JSON helper): only named in a using line, so the namespace is empty.
namespace MiniJSON
{
}
