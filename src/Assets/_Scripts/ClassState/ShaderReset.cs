using UnityEngine;
using DevelopeCommon;

public class ShaderReset : MonoBehaviour
{
	void Start()
	{
		DevCommon.ResetSahder(gameObject);
	}
}
