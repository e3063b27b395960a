/*
 * An empty Unity component; its Start method does nothing.
 */
using UnityEngine;

namespace cn.sharesdk.unity3d.sdkporter
{
	public class ManagePlatforms : MonoBehaviour {

		void Start () {
		}
	}
}
