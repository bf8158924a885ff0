// Stand-in for Utage's UguiBackgroundRaycaster (novel-game engine): keeps the list of objects registered as background targets.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
    public class UguiBackgroundRaycaster : MonoBehaviour
    {
        public List<GameObject> Targets { get; } = new List<GameObject>();

        public void AddTarget(GameObject go) { if (!Targets.Contains(go)) Targets.Add(go); }
        public void RemoveTarget(GameObject go) { Targets.Remove(go); }
    }
}
