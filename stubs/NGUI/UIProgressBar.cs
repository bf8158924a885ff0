// Stand-in for NGUI's UIProgressBar: a value 0..1 and an alpha, nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    [SerializeField] float mValue = 1f;
    public float alpha = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
