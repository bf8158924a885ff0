// Stand-in for Utage's UguiBackgroundRaycaster: keeps the list of objects registered as background targets.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
    public class UguiBackgroundRaycaster : MonoBehaviour
    {
        List<GameObject> targets = new List<GameObject>();
        public List<GameObject> Targets { get { return targets; } }

        public void AddTarget(GameObject go) { if (!targets.Contains(go)) targets.Add(go); }
        public void RemoveTarget(GameObject go) { targets.Remove(go); }
    }
}
