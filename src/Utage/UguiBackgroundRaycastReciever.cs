/*
 * Registers its GameObject as a target of a UguiBackgroundRaycaster while this component is
 * enabled, and removes it on disable. The raycaster comes from the serialized field or, when that
 * is unset, the first one found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Utage
{
    [AddComponentMenu("Utage/Lib/UI/BackgroundRaycastReciever")]
    public class UguiBackgroundRaycastReciever : MonoBehaviour
    {
        [SerializeField]
        UguiBackgroundRaycaster raycaster;
        public UguiBackgroundRaycaster Raycaster
        {
            get { return raycaster ?? (raycaster = FindObjectOfType<UguiBackgroundRaycaster>()); }
            set { raycaster = value; }
        }

        void OnEnable()
        {
            Raycaster.AddTarget(this.gameObject);
        }
        void OnDisable()
        {
            Raycaster.RemoveTarget(this.gameObject);
        }
    }
}
