// Stand-in for X-WeaponTrail's XWeaponTrail (not available): no drawing; the trail only keeps whether it is shown.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public void Activate() => gameObject.SetActive(true);
		public void Deactivate() => gameObject.SetActive(false);
	}
}
