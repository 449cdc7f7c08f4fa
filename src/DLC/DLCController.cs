using System.Collections.Generic;
using UnityEngine;

namespace DLC
{
    /// <summary>
    /// Keeps one DLCSystem per DLCType, made on first request; its coroutines run on this object.
    /// </summary>
    public class DLCController : MonoBehaviour
    {
        private Dictionary<DLCType, DLCSystem> _systems = new Dictionary<DLCType, DLCSystem>();

        public DLCSystem GetDLC(DLCType type)
        {
            DLCSystem system;
            if (!_systems.TryGetValue(type, out system))
            {
                system = new DLCSystem(this);
                _systems[type] = system;
            }
            return system;
        }
    }
}
