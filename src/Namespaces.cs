/*
 * Namespaces of the studio's shared code that the scripts import.
 */
namespace Evlevio.MVVM
{
}

namespace Evlevio.Tweenetto
{
}

namespace Consts
{
}
