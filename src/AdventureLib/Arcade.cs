using Microsoft.Xna.Framework;

namespace AdventureLib
{
}
