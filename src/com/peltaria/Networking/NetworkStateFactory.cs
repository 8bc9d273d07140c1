/*
 * Declares an empty class in the networking namespace, with no members.
 */
using UnityEngine;
using Com.Peltaria.Common;

namespace Com.Peltaria.Networking
{
    public class NetworkStateFactory
    {
    }
}
