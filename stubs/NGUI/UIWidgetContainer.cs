// Stand-in for NGUI's UIWidgetContainer: the empty base of buttons, grids and progress bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
