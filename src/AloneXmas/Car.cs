/*
 * Scene object with no behaviour of its own beyond passing "Car" to SimpleObject.
 */
using AdventureLib;

namespace AloneXmas
{
    public class Car : SimpleObject
    {
        public Car()
            : base("Car")
        {
        }
    }
}
