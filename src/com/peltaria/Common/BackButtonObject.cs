/*
 * Tells the back button handler which object to close and whether to destroy it or only hide it.
 */
using UnityEngine;
namespace Com.Peltaria.Common
{
    public class BackButtonObject
    {
        public GameObject GameObject { get; set; }
        public bool IsDestructionNeeded { get; set; }
    }
}
