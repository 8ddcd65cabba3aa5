// Stand-in for namespaces the scripts import but use nothing from (elrorel, elrorel.UI, Game.UI).
namespace elrorel
{
}

namespace elrorel.UI
{
}

namespace Game.UI
{
}
